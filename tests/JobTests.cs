// One test a job of the game, played with keys in the first level.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class JobTests
{
    public JobTests() => Game.Load();

    static Rigidbody2D Body => Cat.GetComponent<Rigidbody2D>();

    [Fact]
    public void WalkSpeedsUpStopsAndFacesTheWay()
    {
        Game.Type("D 10");
        float early = Body.velocity.x;
        Game.Type("D 30");
        Assert.True(Body.velocity.x > early && X > 1);
        Game.Type("1");
        float stop = X;
        Game.Type("10");
        Assert.Equal(stop, X);
        Game.Type("A 5");
        Assert.True(Cat.transform.localScale.x < 0);
        Game.Type("D 5");
        Assert.True(Cat.transform.localScale.x > 0);

        // A scene without a GameManager
        Engine.Reset();
        GameManager.instance = null;
        GameObject kitten = new GameObject("Kitten");
        kitten.AddComponent<Rigidbody2D>();
        kitten.AddComponent<PlayerMovement>();
        Game.Type("A 5");
        Assert.Equal(-1, kitten.transform.localScale.x);
    }

    [Fact]
    public void JumpsOnceMoreInTheAirNotAThirdTimeAndAgainAfterLanding()
    {
        Game.Type("Space 10");
        Assert.True(Cat.transform.position.y > 1);
        Game.Type("Space");
        Assert.Equal(13, Body.velocity.y, 0.01);
        Game.Type("Space");
        Assert.True(Body.velocity.y < 12.5f);
        Game.Type("120");
        Assert.Equal(0.5f, Cat.transform.position.y, 0.01);
        Game.Type("Space");
        Assert.Equal(13, Body.velocity.y, 0.01);
    }

    [Fact]
    public void DangerZoneSendsTheCatBackToItsSpawn()
    {
        float last = X;
        for (int i = 0; i < 200 && X <= last; i++)
        {
            last = X;
            Game.Type("A");
        }
        Assert.True(last < -2.5f);
        Assert.Equal(0, X, 0.01);
    }

    [Fact]
    public void WalkingLeavesShadowsThatFadeWhenItStops()
    {
        string log = Log(() => Game.Type("D 60"));
        Assert.Equal(4, log.Split("Spawn shadow").Length - 1);
        ShadowController[] shadows = All<ShadowController>().ToArray();
        Assert.True(shadows.Length > 1);
        Assert.All(shadows, s => Assert.Same(Cat.GetComponent<SpriteRenderer>().sprite, s.GetComponent<SpriteRenderer>().sprite));
        Assert.Equal(Cat.transform.localScale, shadows[0].transform.localScale);
        Assert.True(shadows[0].transform.position.x < shadows[^1].transform.position.x && shadows[^1].transform.position.x < X);
        Assert.True(shadows[0].GetComponent<SpriteRenderer>().color.a < shadows[^1].GetComponent<SpriteRenderer>().color.a);
        Game.Type("40");
        Assert.Empty(All<ShadowController>());
    }

    [Fact]
    public void GrabCarriesTheNearestIngredientBesideTheCatAndDropLetsItFall()
    {
        WalkTo(RiceBox);
        Game.Type("F");
        Game.Type("30");
        Assert.Equal(("Rice", Color.yellow), Name());
        Game.Type("E");
        Grabbable rice = Paws.grabbedObject;
        Assert.True(rice.isGrabbed);
        Assert.Equal(X + 0.75f, rice.transform.position.x, 0.01);
        Game.Type("A 20");
        Assert.Equal(X - 0.75f, rice.transform.position.x, 0.01);
        Game.Type("E");
        Game.Type("30");
        Assert.Null(Paws.grabbedObject);
        Assert.Equal(0.25f, rice.transform.position.y, 0.01);
        WalkTo(0);
        Assert.Equal("", Name().Item1);
    }

    [Fact]
    public void BoxShowsItsNameAndMakesItsIngredient()
    {
        WalkTo(WaterBox);
        Assert.Equal(("Water", Color.green), Name());
        Game.Type("F");
        Game.Type("1");
        Ingredient water = All<Ingredient>().Single();
        Assert.Equal("Water", water.ingredientData.ingredientName);
        Assert.Equal("Water", water.ingredientNameText.text);
    }

    [Fact]
    public void PotTakesAnIngredientInAndGivesTheTopOneBack()
    {
        Take(RiceBox);
        WalkTo(Pot);
        Assert.Equal(("Pot", Color.black), Name());
        Game.Type("E");
        Cookware pot = Find<Cookware>("Pot");
        Ingredient rice = pot.ingredients.Single();
        Assert.False(rice.gameObject.activeSelf);
        Game.Type("E");
        Assert.Empty(pot.ingredients);
        Assert.True(rice.gameObject.activeSelf);
        Assert.Same(rice.GetComponent<Grabbable>(), Paws.grabbedObject);
    }

    [Fact]
    public void PotCooksTheMatchingRecipeAndKeepsAWrongPair()
    {
        Cookware pot = Put(RiceBox, CarrotBox);
        Assert.Contains("No transformation found", Log(() => Game.Type("Return")));
        Assert.Equal(2, pot.ingredients.Count);
        Game.Type("E");
        WalkTo(Bin);
        Game.Type("E");
        Put(WaterBox);
        Game.Type("Return");
        Assert.True(pot.isCooking && pot.progressBarCanvas.activeSelf && pot.soundEffect.isPlaying);
        Game.Type("130");
        Assert.False(pot.isCooking || pot.progressBarCanvas.activeSelf || pot.soundEffect.isPlaying);
        Assert.Empty(pot.ingredients);
        Ingredient result = All<Ingredient>().Single();
        Assert.Equal("Cooked Rice", result.ingredientNameText.text);
        Assert.Equal(Pot, result.transform.position.x, 0.01);
    }

    [Fact]
    public void TableCutsACuttableIngredientPutOnIt()
    {
        ProgressBar bar = Find<CuttingTable>("Cutting Table").progressBar;
        WalkTo(Table - 0.7f);
        Game.Type("Return");
        Assert.False(bar.gameObject.activeSelf);
        Cuttable carrot = Take(CarrotBox).GetComponent<Cuttable>();
        WalkTo(Table - 0.7f);
        Game.Type("E");
        Game.Type("30");
        Game.Type("Return");
        Assert.True(bar.gameObject.activeSelf && !carrot.isCut);
        Game.Type("190");
        Assert.True(carrot.isCut);
        Assert.False(bar.gameObject.activeSelf);
    }

    [Fact]
    public void BinDestroysWhatIsHeld()
    {
        Grabbable rice = Take(RiceBox);
        WalkTo(Bin);
        Game.Type("E");
        Assert.True(rice == null);
        Assert.Null(Paws.grabbedObject);
    }

    [Fact]
    public void ServingAreaTakesOnlyOrderedDishesAndTheFullOrderLoadsTheNextLevel()
    {
        TMP_Text order = Find<TMP_Text>("Order");
        Assert.Equal("<color=green>- Cooked Rice</color>\n", order.text);
        Grabbable rice = Take(RiceBox);
        WalkTo(Serving);
        Game.Type("E");
        Assert.Null(Paws.grabbedObject);
        Assert.False(rice.isGrabbed);
        Assert.True(rice != null);
        Put(RiceBox, WaterBox);
        Game.Type("Return");
        Game.Type("130");
        Game.Type("E");
        WalkTo(Serving);
        Game.Type("E");
        Assert.Equal("<color=grey><s>- Cooked Rice</s></color>\n", order.text);
        Game.Type("1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Carrot", Find<TMP_Text>("Order").text);
        SceneLoader.instance.LoadNextScene();
        Game.Type("1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TimerCountsDownAndStartsTheLevelAgainAtZero()
    {
        Assert.Equal("01:59", Find<TMP_Text>("Timer").text);
        Game.Type("D 30");
        Assert.Contains("Time's up!", Log(() => Game.Type("7200")));
        Game.Type("1");
        Assert.Equal(0, X);
        Assert.Equal("01:59", Find<TMP_Text>("Timer").text);
        WalkTo(RiceBox);
        Assert.Same(Find<TMP_Text>("ObjectNameText"), GameManager.instance.objectNameText);
        Assert.Equal("Rice", Name().Item1);

        // The timer's text on another object
        CountdownTimer clock = new GameObject("Clock").AddComponent<CountdownTimer>();
        clock.timerText = Level.Text("Clock Text", new GameObject("Clock Canvas"), "");
        Game.Type("1");
        Assert.Equal("01:59", clock.timerText.text);
    }

    [Fact]
    public void BookOpensAndCloses()
    {
        Game.Type("B");
        Assert.True(GameObject.Find("Book") != null);
        Game.Type("B");
        Assert.True(GameObject.Find("Book") == null);
    }

    [Fact]
    public void EscQuits()
    {
        Assert.False(Game.Type("Escape"));
    }

    [Fact]
    public void EditorHelpersRunOnLoadAndWhenValidated()
    {
        CameraBoundUpdater bound = Find<CameraBoundUpdater>("Camera Bound");
        Assert.Equal(new[] { new Vector2(-6, 8), new Vector2(24, 8), new Vector2(24, -2), new Vector2(-6, -2) }, bound.cameraBound.points);
        bound.left = -10;
        Engine.Validate(GameObject.Find("Camera Bound Forwarder"));
        Assert.Equal(-10, bound.cameraBound.points[0].x);
        bound.cameraBound.points = new Vector2[3];
        Assert.Contains("Camera Bound must have 4 points", Log(() => Engine.Validate(bound.gameObject)));
        Assert.Equal(3, bound.cameraBound.points.Length);

        Assert.NotNull(Find<Cookware>("Pot").progressBar);
        Assert.Equal("Rice", Find<IngredientBox>("Rice Box").text.text);
        ProgressBar bar = Find<CuttingTable>("Cutting Table").progressBar;
        bar.currentProgress = 0.4f;
        Engine.Validate(bar.gameObject);
        Assert.Equal(0.4f, bar.fill.transform.localScale.x);
        CountdownTimer timer = Find<CountdownTimer>("Timer");
        timer.timeLeft = 5;
        Engine.Validate(timer.gameObject);
        Assert.Equal("02:00", timer.timerText.text);

        WalkTo(RiceBox);
        Game.Type("F");
        Ingredient ingredient = All<Ingredient>().Single();
        ingredient.ingredientData = Game.Data("Water");
        Engine.Validate(ingredient.gameObject);
        Assert.Equal("Water", ingredient.ingredientNameText.text);
    }
}

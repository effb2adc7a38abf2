// The rules the cooking rests on, and the game's data.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    public RuleTests() => Game.Load();

    [Fact]
    public void TransformationNeedsTheSameIngredientsInAnyOrderTheSameCountAndMethod()
    {
        IngredientData rice = Game.Data("Rice"), water = Game.Data("Water");
        IngredientTransformation cooking = GameManager.instance.CheckTransformation(new List<IngredientData> { water, rice }, CookingMethod.Boiling);
        Assert.Equal("Cooked Rice", cooking.results.Single().ingredientName);
        Assert.False(cooking.CanTransform(new List<IngredientData> { rice, water, water }, CookingMethod.Boiling));
        Assert.False(cooking.CanTransform(new List<IngredientData> { rice, water }, CookingMethod.Frying));
        Assert.Null(GameManager.instance.CheckTransformation(new List<IngredientData> { rice, rice }, CookingMethod.Boiling));
    }

    [Fact]
    public void ConsumablesAreTheSameWhenTheirDataIs()
    {
        ConsumableData soup = new ConsumableData { consumableName = "Soup" };
        Consumable first = new GameObject("First").AddComponent<Consumable>();
        Consumable second = new GameObject("Second").AddComponent<Consumable>();
        first.consumableData = second.consumableData = soup;
        Assert.True(first.isSameConsumable(second));
        Assert.False(first.isSameConsumable(new ConsumableData { consumableName = "Soup" }));
    }
}

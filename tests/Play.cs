// Plays the game as a player does: keys and frames through the example, reading the level it builds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Stations along the floor, by x
    public const float RiceBox = 3, WaterBox = 5, CarrotBox = 7, Pot = 10, Table = 14, Bin = 18, Serving = 22;

    public static GameObject Cat => GameObject.FindWithTag("Player");
    public static float X => Cat.transform.position.x;
    public static PlayerController Paws => Cat.GetComponent<PlayerController>();
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static IEnumerable<T> All<T>() => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

    public static (string, Color) Name()
    {
        TMP_Text text = Find<TMP_Text>("ObjectNameText");
        return (text.text, text.color);
    }

    // Holds D or A until the cat reaches x
    public static void WalkTo(float x)
    {
        bool right = X < x;
        for (int i = 0; i < 600 && right == X < x; i++)
        {
            Game.Type(right ? "D" : "A");
        }
        Game.Type("1");
    }

    // Walks to a box, makes its ingredient and takes it
    public static Grabbable Take(float box)
    {
        WalkTo(box);
        Game.Type("F");
        Game.Type("30");
        Game.Type("E");
        return Paws.grabbedObject;
    }

    // Takes each box's ingredient to the pot and puts it in
    public static Cookware Put(params float[] boxes)
    {
        foreach (float box in boxes)
        {
            Take(box);
            WalkTo(Pot);
            Game.Type("E");
        }
        return Find<Cookware>("Pot");
    }

    public static string Log(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}

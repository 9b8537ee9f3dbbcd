// Drives the example's scene with input lines, as a user would, and reads what the screen shows.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// From the start until the tutorial's second text is closed and the player is free.
    /// </summary>
    public const string Awake = "x210\nD\nx190\nSpace\nx60\nSpace\nx10\n";

    /// <summary>
    /// After Awake: takes the bucket, looks into the inventory and goes through the rift into the
    /// past, where the tutorial's last text shows.
    /// </summary>
    public const string ToPast = "D x25\nSpace\nx135\nSpace\nx60\nI\nx220\nSpace\nx60\nSpace\nx10\nS x25\nA x100\nSpace\nx70\n";

    /// <summary>
    /// After ToPast: closes the last text and goes back through the rift to the present player at
    /// (-7.5, -2.5).
    /// </summary>
    public const string BackToPresent = "Space\nx60\nSpace\nx10\nSpace\nx5\n";

    /// <summary>
    /// After BackToPresent: fills the bucket with oil, goes into the past and opens the past
    /// reactor's panel, which takes the oil.
    /// </summary>
    public const string OilToPanel = "D x100\nW x65\nD x40\nSpace\nx45\nSpace\nx10\nS x65\nA x140\nSpace\nx5\nD x75\nW x50\nSpace\nx5\n";

    /// <summary>
    /// In the reactor's panel: the gauge at 7, the lever at 2 and OK, which powers the reactor.
    /// </summary>
    public static readonly string Power = string.Concat(Enumerable.Repeat("click FuelGauge\n", 7)) + "click Lever\nclick Lever\nclick OK\n";

    /// <summary>
    /// After OilToPanel: powers the reactor, reads its message and uses it again, which opens both
    /// doors, and reads that message too.
    /// </summary>
    public static readonly string OpenDoors = Power + "x60\nSpace\nx60\nSpace\nx10\nSpace\nx60\nSpace\nx10\n";

    /// <summary>
    /// After BackToPresent: opens the doors, walks out of the present door and through the library
    /// door, to (0, 743).
    /// </summary>
    public static readonly string ToLibrary = OilToPanel + OpenDoors + "S x50\nA x75\nSpace\nx5\nD x75\nS x80\nW x30\nSpace\nx5\n";

    /// <summary>
    /// Loads the scene as a new play session (the game's static state starts over) and runs the input.
    /// </summary>
    public static string[] Run(string input)
    {
        foreach (Type type in typeof(Tutorial).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            type.TypeInitializer?.Invoke(null, null);
        }
        Game.Load();
        return Step(input);
    }

    /// <summary>
    /// Runs more input in the loaded scene. Item 0 holds what was printed before the first "show",
    /// item N the Nth screen with what was printed after it.
    /// </summary>
    public static string[] Step(string input)
    {
        TextWriter console = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        try
        {
            Game.Run(new StringReader(input));
        }
        finally
        {
            Console.SetOut(console);
        }
        return screen.ToString().Split("camera ");
    }

    /// <summary>
    /// Reads the open text to its end, a key press a page, and waits until the player is free.
    /// </summary>
    public static string Read()
    {
        string text = "";
        for (string page = Page(); page != ""; page = Page())
        {
            text += page;
            Step("Space\n");
        }
        Step("x10\n");
        return text;
    }

    private static string Page()
    {
        Step("x60\n");
        return Game.VisibleText(GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}

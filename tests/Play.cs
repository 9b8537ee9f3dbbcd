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

    public static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}

// The start: loads the game's one scene and runs the frames that standard input asks for.
public static class Program
{
    public static void Main()
    {
        Game.Load();
        Game.Run(System.Console.In);
    }
}

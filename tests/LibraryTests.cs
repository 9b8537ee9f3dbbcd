/*
 * Plays from the game's start into the library and checks its books, numlock, levers, stairs and
 * darkness by what GameObject.Find returns and what the player reads. Every test starts a fresh
 * session with Play.Run, which resets the game's static fields. Later Play.Step calls continue
 * that same session, so the steps within one test must run in order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// In the library the usable objects stand in a row at y = 747: the books at x = -12, -8 and -4,
/// the diary at 4, the numlock at 8 and the lever puzzle at 12.
/// </summary>
public class LibraryTests
{
    /// <summary>
    /// The parts must run in this order, as each one starts where the one before it ends.
    /// </summary>
    private static readonly string InLibrary = Play.Awake + Play.ToPast + Play.BackToPresent + Play.ToLibrary;

    /// <summary>
    /// Walks along x at 10 frames a unit.
    /// </summary>
    private static string Walk(float fromX, float toX)
    {
        // Leftward gives A and anything else gives D, and the int cast truncates the frame count:
        // Walk(0, 4) gives "D x40", Walk(0, -5) gives "A x50", and equal ends give "D x0".
        return (toX < fromX ? "A x" : "D x") + (int)System.Math.Abs(10 * (toX - fromX)) + "\n";
    }

    private static bool Shown(string name)
    {
        // An object that Find returns null for, whether hidden or never created, counts as not
        // shown.
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void TheLibraryDoorLeadsInAndTheBookShowsOnePageAtATime()
    {
        Play.Run(InLibrary);
        Assert.Equal(new Vector3(0, 743, 0), Play.Position("PlayerPresent"));
        Play.Step("W x21\n" + Walk(0, 4) + "Space\nx5\n");
        Assert.True(Shown("Page1") && Shown("NextPage") && !Shown("PreviousPage") && !Shown("ExitBook"));
        Play.Step("click NextPage\n");
        Assert.True(Shown("Page2") && !Shown("Page1") && Shown("PreviousPage"));
        Play.Step("click NextPage\n");
        Assert.True(Shown("Page3") && !Shown("NextPage") && Shown("ExitBook"));
        Play.Step("click PreviousPage\nclick PreviousPage\n");
        Assert.True(Shown("Page1") && !Shown("PreviousPage") && !Shown("ExitBook") && Shown("NextPage"));
        // D x10 walks one unit from the diary at 4, so x = 5 shows that the player is free again
        // after ExitBook.
        Play.Step("click NextPage\nclick NextPage\nclick ExitBook\nx5\nD x10\n");
        Assert.False(Shown("BookPanel(Clone)"));
        Assert.Equal(5, Play.Position("PlayerPresent").x, 0);
    }

    /// <summary>
    /// A wrong book starts the sequence over; only 1, 2, 3 in a row moves the wall.
    /// </summary>
    [Fact]
    public void PullingTheBooksInOrderMovesTheSecretWall()
    {
        Play.Run(InLibrary + "W x21\n");
        float x = 0;
        foreach (int book in new[] { 1, 2, 1, 3, 1, 2 })
        {
            // The first argument reads x before the second assigns it, so each walk runs from the
            // last book to 4 * book - 16: book 1 gives -12, 2 gives -8 and 3 gives -4. The list
            // ends on 1, 2, so the next pull of 3 completes the order.
            Play.Step(Walk(x, x = 4 * book - 16) + "Space\n");
            Assert.Equal("I pulled the Book. I heard a sound.", Play.Read());
        }
        Assert.True(Shown("SecretWall1"));
        Play.Step(Walk(x, -4) + "Space\n");
        Assert.Equal("I heard something move to the right.", Play.Read());
        Assert.False(Shown("SecretWall1"));
    }

    [Fact]
    public void TheNumlockOpensWith4357AfterAWrongCode()
    {
        // Space opens the numlock, four W presses raise only the first wheel to 4, and the second
        // Space tries that wrong code.
        Play.Run(InLibrary + "W x21\n" + Walk(0, 8) + "Space\nx5\nW\nW\nW\nW\nSpace\nx5\n");
        Assert.True(Shown("WrongPassword"));
        Play.Step("x15\n");
        Assert.False(Shown("WrongPassword"));
        // The first wheel keeps its 4, and each D moves right to a wheel that then gets 3, 5 or 7
        // presses, which gives 4357.
        Play.Step("D\nW\nW\nW\nD\n" + string.Concat(Enumerable.Repeat("W\n", 5)) + "D\n" + string.Concat(Enumerable.Repeat("W\n", 7)) + "Space\nx5\n");
        Assert.False(Shown("SecretWall2"));
        Assert.False(Shown("NumlockPanel(Clone)"));
        Play.Step("Space\n");
        Assert.Equal("The Mechanism is unlocked. I rather not play with it anymore.", Play.Read());
    }

    [Fact]
    public void TheNumlockWheelsAndSelectorWrapAndEscapeCloses()
    {
        Play.Run(InLibrary + "W x21\n" + Walk(0, 8) + "Space\nx5\nA\nS\n");
        // From the first wheel, A wraps the selector to the fourth wheel, 2.8 right of the panel's
        // centre, and S wraps that wheel from 0 down to 9.
        Assert.Equal(2.8f, Play.Position("Selector").x - Play.Position("NumlockPanel(Clone)").x, 2);
        Assert.True(Shown("Wheel4Digit9") && !Shown("Wheel4Digit0"));
        // W wraps the fourth wheel back to 0, D wraps the selector to the first wheel at -2.8, and
        // S turns that wheel to 9.
        Play.Step("W\nD\nS\n");
        Assert.True(Shown("Wheel4Digit0") && Shown("Wheel1Digit9"));
        Assert.Equal(-2.8f, Play.Position("Selector").x - Play.Position("NumlockPanel(Clone)").x, 2);
        Play.Step("Escape\nx5\n");
        Assert.False(Shown("NumlockPanel(Clone)"));
        Assert.True(Shown("SecretWall2"));
    }

    [Fact]
    public void LeversToggleTheirWallsInBothTimesAndStayWhenReopened()
    {
        // Lever 0 toggles walls 1 and 6 in both times: after S they read hidden and shown, and
        // after the later W shown and hidden.
        Play.Run(InLibrary + "W x21\n" + Walk(0, 12) + "Space\nx5\nS\n");
        Assert.True(Shown("LeverDown0") && !Shown("LeverUp0") && Shown("LeverUp1"));
        Assert.False(Shown("Wall1") || Shown("WallPast1"));
        Assert.True(Shown("Wall6") && Shown("WallPast6"));
        Play.Step("Escape\nx5\n");
        Assert.False(Shown("LeverPanel(Clone)"));
        Play.Step("Space\nx5\n");
        Assert.True(Shown("LeverDown0") && !Shown("LeverUp0") && Shown("LeverUp4"));
        Play.Step("W\n");
        Assert.True(Shown("LeverUp0") && Shown("Wall1") && Shown("WallPast1") && !Shown("Wall6"));
    }

    /// <summary>
    /// The markings that the selector shows for a lever are the walls that the lever toggles.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachLeverTogglesTheWallsItsMarkingsShow(int lever)
    {
        // Each D moves the selector one lever right from lever 0, so the markings read next belong
        // to the lever under test.
        Play.Run(InLibrary + "W x21\n" + Walk(0, 12) + "Space\nx5\n" + string.Concat(Enumerable.Repeat("D\n", lever)));
        int[] marked = Enumerable.Range(0, 11).Where(i => Shown("Marking" + i)).ToArray();
        bool[] before = Enumerable.Range(0, 11).Select(i => Shown("Wall" + i)).ToArray();
        Play.Step("S\n");
        Assert.Equal(marked, Enumerable.Range(0, 11).Where(i => Shown("Wall" + i) != before[i]).ToArray());
        // Past walls are compared with the present walls' earlier state, so both times must match
        // before the pull.
        Assert.Equal(marked, Enumerable.Range(0, 11).Where(i => Shown("WallPast" + i) != before[i]).ToArray());
    }

    [Fact]
    public void ActivateStairsShowsTheStairsWhichAskForTheNextScene()
    {
        Play.Run(InLibrary + Walk(0, 10.6f));
        Assert.Equal("I heard something outside. I should go and take a look.", Play.Read());
        Assert.False(Shown("ActivateStairs"));
        Play.Step(Walk(10.6f, 0) + "S x40\n");
        Assert.True(Shown("Stairs") && !Shown("Fountain"));
        // Item 0 is what was printed before any show, here the scene-load message, and the player
        // ends at x = 4.5.
        string[] output = Play.Step("D x60\n");
        Assert.Equal("Scene with build index: 1 couldn't be loaded because it has not been added to the build settings.\n"
            + "To add a scene to the build settings use the menu File->Build Settings...\n", output[0]);
        Assert.Equal(4.5f, Play.Position("PlayerPresent").x, 1);
    }

    [Fact]
    public void DarknessHidesInItsAreaUntilTheLastDoorAndThePillarDrawsAboveThePlayerBelowIt()
    {
        // Darkness is hidden at x = -5, shown at -9 and hidden again at -11 together with
        // LastDoor. The pillar's sorting order goes from 5 to 105 once the player walks up.
        Play.Run(InLibrary + "S x30\n" + Walk(0, -5));
        Assert.False(Shown("Darkness"));
        Play.Step(Walk(-5, -9));
        Assert.True(Shown("Darkness"));
        Play.Step(Walk(-9, -11));
        Assert.False(Shown("Darkness") || Shown("LastDoor"));
        Assert.Equal(5, Play.Get<SpriteRenderer>("Pillar").sortingOrder);
        Play.Step("W x30\nx2\n");
        Assert.Equal(105, Play.Get<SpriteRenderer>("Pillar").sortingOrder);
    }
}

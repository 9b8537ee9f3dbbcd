/*
 * Checks the opening room through input alone: the tutorial from waking up, walking with the past
 * player following, inspecting a note, picking up the bucket, the inventory key, the rift and the
 * text box's paging. Output from Play.Run and Play.Step is split at each show, so screens[1] is
 * the first screen shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomStartTests
{
    [Fact]
    public void WalkMovesTheActivePlayerTheOtherFollowsAndALockedOneStays()
    {
        // The D x20 before Awake leaves the sleeping player at the origin.
        string[] screens = Play.Run("D x20\nshow\n" + Play.Awake + "W D x20\nshow\nx3\n");
        Assert.Contains("PlayerPresent (0, 0)", screens[1]);
        // 20 steps at 5 units/s along the diagonal: 2 units, 1.41 on each axis.
        Assert.Contains("IsAwake=1 horizontalMovement=1 verticalMovement=1", screens[2]);
        Assert.Equal(1.41f, Play.Position("PlayerPresent").y, 2);
        // The past player stays 100 units to the right, and the camera follows the active player.
        Assert.Equal(101.41f, Play.Position("PlayerPast").x, 2);
        Assert.Equal(1.41f, Play.Position("PlayerPast").y, 2);
        Assert.Equal(1.41f, Play.Position("Camera").x, 2);
    }

    [Fact]
    public void InspectTypesTheTextInPagesAndLocksThePlayers()
    {
        // Screens 1 to 3 show the note typed a few characters at a time and then its second page.
        // A x5 right after closing does not move the player, but A x10 after the x10 wait does.
        string[] screens = Play.Run(Play.Awake + "A x25\nSpace\nA x20\nshow\nx40\nshow\nSpace\nx60\nshow\nSpace\nA x5\nshow\nx10\nA x10\nshow\n");
        Assert.Contains("PlayerPresent (-2.5, 0)", screens[1]);
        Assert.Contains("Text (-2.5, -8): text \"A note on the wall: \"", screens[1]);
        Assert.Contains("text \"A note on the wall: whoever wakes in this room must\"", screens[2]);
        Assert.Contains("text \" find the way out by going back in time.\"", screens[3]);
        Assert.DoesNotContain("Text", screens[4]);
        Assert.Contains("PlayerPresent (-2.5, 0)", screens[4]);
        Assert.Contains("PlayerPresent (-3.4, 0)", screens[5]);
    }

    [Fact]
    public void APickupPeeksAndITogglesTheInventory()
    {
        string[] screens = Play.Run(Play.Awake + "D x25\nSpace\nx5\nshow\nx130\nshow\nSpace\nx60\nI\nx10\nI\nshow\nI\nshow\n");
        Assert.Contains("Slot1 (-5.3, -7.97): sprite bucket", screens[1]);
        Assert.DoesNotContain("Bucket (4, 0)", screens[1]);
        Assert.DoesNotContain("Slot1", screens[2]);
        Assert.Contains("Slot1 (-5.3, -7.97): sprite bucket", screens[3]);
        Assert.DoesNotContain("Slot2", screens[3]);
        Assert.DoesNotContain("Slot1", screens[4]);
    }

    [Fact]
    public void TheRiftSwitchesControlAndCameraToTheOtherTime()
    {
        string[] screens = Play.Run(Play.Awake + Play.ToPast + "show\n");
        // Step splits its output at "camera ", so each screen starts with the camera's position,
        // here over the past player. The inactive player's collider is disabled.
        Assert.StartsWith("(92.6, -2.5)", screens[1]);
        Assert.Contains("TimeRiftPast (92, -4): sprite TimeRiftPast order 0, PlayerNear=True", screens[1]);
        Assert.False(GameObject.Find("PlayerPresent").GetComponent<BoxCollider2D>().enabled);
        screens = Play.Step("Space\nx60\nSpace\nx10\nSpace\nx5\nshow\n");
        Assert.StartsWith("(-7.5, -2.5)", screens[1]);
        Assert.Contains("TimeRift (-8, -4): sprite TimeRift order 0, PlayerNear=True", screens[1]);
        Assert.False(GameObject.Find("PlayerPast").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void TheTutorialLeadsFromSleepToTheLastText()
    {
        // Substring(5) drops Awake's leading "x210\n", whose wait the x149 and x60 above already
        // cover, so the rest of Awake follows on from there.
        string[] screens = Play.Run("x149\nshow\nx60\nshow\n" + Play.Awake.Substring(5) + "show\n" + Play.ToPast + "show\n");
        Assert.DoesNotContain("Text", screens[1]);
        Assert.Contains("text \"Where am I? I should try to move around a bit with:\"", screens[2]);
        Assert.Contains("wasd", screens[2]);
        Assert.Contains("spaceKey", screens[3]);
        Assert.Contains("text \"Where am I now? It looks like the same Room but new? My\"", screens[4]);
    }

    /// <summary>
    /// A page is cut at 55 characters when the text ends there or a space follows, else at its last
    /// space, and a word longer than a page is cut at 55. An empty text shows nothing.
    /// </summary>
    [Theory]
    [InlineData("", "")]
    [InlineData("The reactor hums quietly in the corner of the dark room", "The reactor hums quietly in the corner of the dark room")]
    [InlineData("The reactor hums quietly in the corner of the dark room and waits.", "The reactor hums quietly in the corner of the dark room| and waits.")]
    [InlineData("The reactor hums quietly in the corner of the dark rooms here.", "The reactor hums quietly in the corner of the dark| rooms here.")]
    [InlineData("Aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa b", "Aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa|aaaaaa b")]
    public void TextIsPagedAtSpacesWithin55Characters(string text, string pages)
    {
        Play.Run("x1\n");
        // With the tutorial off, the pages read below come only from this OpenText call.
        GameObject.Find("Tutorial").SetActive(false);
        GameObject.Find("Textbox").GetComponent<Textbox>().OpenText(text);
        // Select is lazy and TakeWhile stops at the first empty page, so at most three pages are
        // read and an empty text reads just one. In the third row the 55th character ends "room"
        // and a space follows, so the cut falls there and the next page starts with that space.
        var shown = Enumerable.Range(0, 3).Select(_ =>
        {
            // None of the waits may print an exception.
            Assert.DoesNotContain("Exception", string.Concat(Play.Step("x60\n")));
            string page = Game.VisibleText(GameObject.Find("Text").GetComponent<Text>().text);
            Play.Step("Space\n");
            return page;
        });
        Assert.Equal(pages, string.Join("|", shown.TakeWhile(p => p != "")));
    }
}

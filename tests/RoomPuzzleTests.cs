/*
 * Plays from the start to the present room after the first trip through the rift. It checks the
 * barrels, the past reactor's fuel panel, the gunpowder barrel, the shelf key, the inventory and
 * both exits. Play.Run resets the game's static state, so every run is separate, even two runs in
 * one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomPuzzleTests
{
    private const string InPresent = Play.Awake + Play.ToPast + Play.BackToPresent;

    [Fact]
    public void BarrelsFillAnEmptyBucketElseSayWhatTheyHold()
    {
        // The walk ends at the water barrel, and the bucket taken in the tutorial is still empty,
        // so Space fills it and Slot1 shows bucket_water.
        Play.Run(InPresent + "D x100\nW x65\nSpace\n");
        Assert.Equal("This Barrel is full of Water.\nI took some.", Play.Read());
        Assert.Equal("bucket_water", Play.Get<SpriteRenderer>("Slot1").sprite.name);
        // With the bucket now full, the same barrel only says what it holds.
        Play.Step("Space\n");
        Assert.Equal("This Barrel is full of Water.", Play.Read());
        Play.Step("D x40\nSpace\n");
        Assert.Equal("This Barrel is full of Oil.", Play.Read());
    }

    [Fact]
    public void ThePastReactorIsFuelledThroughItsPanelAndThenSwitchesTheDoors()
    {
        // Power sets the gauge to 7 and the lever to 2. With the oil brought by OilToPanel the
        // reactor runs, and the bucket leaves the past player's items.
        Play.Run(InPresent + Play.OilToPanel + Play.Power);
        Assert.Equal("It's working, now I just have to activate the Doorcontrols.", Play.Read());
        Assert.False(Play.Get<PlayerController>("PlayerPast").HasItem(Item.ItemType.bucket));
        Play.Step("Space\n");
        Assert.Equal("The Door is open. I should be able to leave now.", Play.Read());
        foreach (string door in new[] { "Door", "DoorPast" })
        {
            Assert.Equal(true, Play.Get<Animator>(door).Parameters["open"]);
            // Single throws unless each door has exactly one solid collider, and that collider
            // must be disabled in both times.
            Assert.False(Play.Get<DoorLevel1>(door).GetComponents<BoxCollider2D>().Single(c => !c.isTrigger).enabled);
        }
        // A third use switches the power off and closes the door again.
        Play.Step("Space\n");
        Assert.Equal("I turned the Electricity off again.", Play.Read());
        Assert.Equal(false, Play.Get<Animator>("Door").Parameters["open"]);
    }

    /// <summary>
    /// OK reports each of fuel, amount and lever; with nothing to burn the panel closes at once.
    /// </summary>
    [Theory]
    [InlineData("W x65\nSpace\nx45\nSpace\nx10\nS x65\nA x100", 7, 2, "I added the wrong Fuel. But also the perfect Amount. The Lever was in the right Position")]
    [InlineData("W x65\nD x40\nSpace\nx45\nSpace\nx10\nS x65\nA x140", 6, 1, "I added the right Fuel. But it was the wrong Amount. The Lever was in the wrong Position")]
    [InlineData("S x1\nA x100", 0, 0, "I have nothing I could use as Fuel.")]
    public void ThePanelSaysWhatWasWrong(string fetch, int gauge, int lever, string message)
    {
        // Each row fetches its fuel before the shared walk to the panel: water for row one, oil
        // for row two, and nothing for row three, which only steps back. Power uses 7 and 2, so
        // row one differs from a working setup only in its fuel.
        Play.Run(InPresent + "D x100\n" + fetch + "\nSpace\nx5\nD x75\nW x50\nSpace\nx5\n"
            + string.Concat(Enumerable.Repeat("click FuelGauge\n", gauge)) + string.Concat(Enumerable.Repeat("click Lever\n", lever)) + "click OK\n");
        Assert.Equal(message, Play.Read());
        // In all three outcomes the bucket stays with the past player.
        Assert.True(Play.Get<PlayerController>("PlayerPast").HasItem(Item.ItemType.bucket));
    }

    [Fact]
    public void TheGaugeStopsAtNineAndTheLeverStepsThereAndBack()
    {
        // Twelve clicks leave the gauge at 9, not 12.
        Play.Run(InPresent + Play.OilToPanel + string.Concat(Enumerable.Repeat("click FuelGauge\n", 12)));
        Assert.Equal(9, Play.Get<FuelGauge>("FuelGauge").CurrentState());
        // Select is lazy, so the clicks run only when ToArray enumerates it, one click before each
        // read. The lever goes 1, 2, then back to 1 and 0, and up to 1 again.
        var steps = Enumerable.Range(0, 5).Select(_ =>
        {
            Play.Step("click Lever\n");
            return Play.Get<LeverLevel1>("Lever").CurrentState();
        });
        Assert.Equal(new[] { 1, 2, 1, 0, 1 }, steps.ToArray());
        Play.Step("click Exit\nx5\n");
        Assert.Null(GameObject.Find("Reactor_panel(Clone)"));
        Assert.Equal(100, Play.Position("PlayerPast").x, 0);
    }

    [Fact]
    public void TheMovedGunpowderBarrelExplodesWhenThePowerComesOn()
    {
        // The final Space pushes the past barrel to x = 91.25, and its present copy sits 100 units
        // left at -8.75, the same offset as between the past and present players.
        Play.Run(InPresent + "D x100\nW x65\nD x40\nSpace\nx45\nSpace\nx10\nS x65\nA x140\nSpace\nx5\nD x35\nSpace\nx5\n");
        Assert.Equal(new Vector3(91.25f, -7.5f, 0), Play.Position("GunPowderBarrel"));
        Assert.Equal(new Vector3(-8.75f, -7.5f, 0), Play.Position("GunPowderBarrelCopy"));
        Assert.Equal(92.25f, Play.Position("PlayerPast").x);
        Play.Step("Space\n");
        Assert.Equal("This Barrel is full of Gunpowder.", Play.Read());
        Play.Step("D x78\nW x100\nSpace\nx5\n" + Play.Power);
        Play.Read();
        // Opening the doors with the moved barrel in place sets it off: both barrels and the
        // rubble are gone, and a hole shows in both times.
        Play.Step("Space\n");
        Assert.Equal("The Door is open. I should be able to leave now.", Play.Read());
        Assert.Null(GameObject.Find("GunPowderBarrel"));
        Assert.Null(GameObject.Find("GunPowderBarrelCopy"));
        Assert.Null(GameObject.Find("Rubble"));
        Assert.NotNull(GameObject.Find("Hole"));
        Assert.NotNull(GameObject.Find("HolePast"));
        // Unlike the plain reactor, a use after the explosion leaves the door open.
        Play.Step("Space\n");
        Assert.Equal("The Cable is destroyed. There is no use in trying to reactivating it.", Play.Read());
        Assert.Equal(true, Play.Get<Animator>("Door").Parameters["open"]);
    }

    [Fact]
    public void TheBarrelGivesGunpowderOnceMovedAndStaysWhileThePowerRuns()
    {
        // The first Space moves the barrel and the second takes gunpowder into the empty bucket.
        Play.Run(Play.Awake + Play.ToPast + "Space\nx60\nSpace\nx10\nD x35\nSpace\nx5\nSpace\n");
        Assert.Equal("This Barrel is full of Gunpowder. I took some.", Play.Read());
        Assert.True(Play.Get<PlayerController>("PlayerPast").HasItem(Item.ItemType.bucket_gunpowder));

        // This second Run starts over from reset static state, so the barrel moved in the first
        // run is back in place.
        Play.Run(InPresent + Play.OilToPanel + Play.OpenDoors);
        Play.Step("S x50\nA x40\nSpace\n");
        Assert.Equal("I shouldn't move the barrel now. With the Electricity running, it would blow me up as well.", Play.Read());
        // While the power runs, the barrel refuses to move and stays at x = 96.
        Assert.Equal(96, Play.Position("GunPowderBarrel").x);
    }

    [Fact]
    public void TheShelfDropsTheKeyThatTheDoorUsesUpThenShowsItsPanel()
    {
        Play.Run(InPresent + "D x75\nS x60\nSpace\n");
        Assert.Equal("The Door is locked", Play.Read());
        Play.Step("W x90\nA x75\nSpace\n");
        Assert.Equal("I shook the Shelf and a Key fell down.", Play.Read());
        Assert.Equal(new Vector3(-10, 3, 0), Play.Position("Key"));
        Play.Step("A x20\nW x3\nSpace\n");
        Assert.Equal("I picked up the Key.", Play.Read());
        Assert.Null(GameObject.Find("Key"));
        Play.Step("D x95\nS x100\nSpace\n");
        Assert.Equal("I used the Key. It broke off.", Play.Read());
        // The door consumes the key, so it leaves the present player's items.
        Assert.False(Play.Get<PlayerController>("PlayerPresent").HasItem(Item.ItemType.key));
        Play.Step("W x90\nA x95\nSpace\nx5\n");
        // With the key used up, the shelf opens its panel instead, and a single D closes it.
        Assert.NotNull(GameObject.Find("ShelfPanel(Clone)"));
        Play.Step("D\nx10\n");
        Assert.Null(GameObject.Find("ShelfPanel(Clone)"));
        Play.Step("D x10\n");
        Assert.Equal(-8.6f, Play.Position("PlayerPresent").x, 1);
    }

    /// <summary>
    /// Using up an older item moves the newer ones down a slot.
    /// </summary>
    [Fact]
    public void TheInventoryClosesTheGapOfAUsedItem()
    {
        Play.Run(InPresent + "W x40\nSpace\nx60\nSpace\nx10\nA x20\nW x3\nSpace\n");
        Play.Read();
        Play.Step("D x120\nW x30\nSpace\n");
        Play.Read();
        // Screen 1 is the one drawn by show after the inventory opens.
        string[] screens = Play.Step("I\nx5\nshow\n");
        Assert.Contains("Slot1 (-5.3, -1.68): sprite bucket_water", screens[1]);
        Assert.Contains("Slot2 (-5.3, -3.17): sprite key", screens[1]);
        Assert.DoesNotContain("Slot3", screens[1]);
        // With all four slots full, the oldest item leaves too.
        PlayerController player = Play.Get<PlayerController>("PlayerPresent");
        player.AddItem(Item.ItemType.bucket_oil);
        player.AddItem(Item.ItemType.bucket);
        player.RemoveItem(Item.ItemType.key);
        Assert.False(player.HasItem(Item.ItemType.key));
        Assert.Equal("bucket_water", Play.Get<SpriteRenderer>("Slot3").sprite.name);
    }

    [Fact]
    public void ThePresentExitLeadsOutsideAndThePastOnePushesBack()
    {
        Play.Run(InPresent + Play.OilToPanel + Play.OpenDoors);
        Play.Step("S x125\n");
        Assert.Equal("I can't leave. Something is pulling me back. The harder I try to move, the harder it pulls me back.", Play.Read());
        // The past player is held at (100, -8.5) instead of leaving.
        Assert.Equal(new Vector3(100, -8.5f, 0), Play.Position("PlayerPast"));
        Play.Step("W x60\nA x75\nSpace\nx5\nD x75\nS x80\n");
        // Index 1 is the screen drawn by show. After the walk out, the present player stands near
        // the outside, at a y between 495 and 500.
        Assert.Contains("Outside (0, 500): sprite Outside", Play.Step("show\n")[1]);
        Assert.InRange(Play.Position("PlayerPresent").y, 495, 500);
    }
}

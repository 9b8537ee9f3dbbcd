// The game's one scene, built in code from the classes of src/ with their fields set as the scene
// sets them. The room exists twice: the present at x = 0 and the past at x = 100.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Host.Load only calls this method, and Awake and Start first run at the first Frame, so every
    /// reference that Set wires here is in place before any script reads it. Objects that others
    /// point at are made first, such as the players before the camera and the past reactor before
    /// the barrel.
    /// </summary>
    private static void Build()
    {
        PlayerController present = Player("PlayerPresent", 0), past = Player("PlayerPast", 100);
        GameObject camera = Obj("Camera", 0, 0, null, null);
        CameraFollow follow = Add<CameraFollow>(camera, ("playerPresent", present), ("playerPast", past));
        // The textbox, the inventory and the hints are children of the camera, so they keep their
        // offset from it as it moves.
        GameObject textbox = Obj("Textbox", 0, -10, camera.transform, "textbox");
        Text text = Obj("Text", 0, 0, textbox.transform, null).AddComponent<Text>();
        Add<Textbox>(textbox, ("instance", text), ("player1", present), ("player2", past));
        GameObject inventory = Obj("Inventorybox", -7.8f, -7.675f, camera.transform, null);
        // Slot i sits 1.49 * i below the inventory box, so Slot1 is at local y = -1.49 and Slot4
        // at -5.96.
        GameObject[] slots = Enumerable.Range(1, 4).Select(i => Obj("Slot" + i, 0, -1.49f * i, inventory.transform, null)).ToArray();
        // The slots get a SpriteRenderer with no sprite, and Show skips them until a sprite is
        // assigned.
        Array.ForEach(slots, slot => slot.AddComponent<SpriteRenderer>());
        Inventorybox box = Add<Inventorybox>(inventory, ("slots", slots));
        foreach (PlayerController player in new[] { present, past })
        {
            // Each player points at the other player, the shared camera and the shared inventory.
            // The present player gets timeZone -100 and the past player 100.
            Set(player, ("timeZone", player == present ? -100 : 100), ("mainCamera", follow),
                ("otherPlayer", player == present ? past : present), ("inventory", box));
        }
        ItemAsset items = Obj("ItemAsset", 0, 0, null, null).AddComponent<ItemAsset>();
        // GetFields() without binding flags returns only public fields. Each Sprite field gets a
        // sprite named after the field, so Show prints that field name.
        foreach (FieldInfo field in typeof(ItemAsset).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            field.SetValue(items, new Sprite(field.Name));
        }
        GameObject[] hints = new[] { "wasd", "spaceKey", "iKey" }.Select(n => Obj(n, 0, 3, camera.transform, n, false)).ToArray();

        // Room objects hang under these two roots, so a local spot such as (-8, -4) lands at x =
        // -8 in the present and at x = 92 in the past.
        Transform now = Obj("Present", 0, 0, null, null).transform, then = Obj("Past", 100, 0, null, null).transform;
        TimeRift rift = Usable<TimeRift>("TimeRift", -8, -4, now), riftPast = Usable<TimeRift>("TimeRiftPast", -8, -4, then);
        // Each rift's otherTime is the other rift, so both rifts must exist before either is set.
        Set(rift, ("otherTime", riftPast)).gameObject.AddComponent<Animator>();
        Set(riftPast, ("otherTime", rift)).gameObject.AddComponent<Animator>();
        // The present rift starts inactive, and Tutorial holds it as portal next to the three
        // hints.
        rift.gameObject.SetActive(false);
        Add<Tutorial>(Obj("Tutorial", 0, 0, now, null), ("player1", present), ("player2", past),
            ("portal", rift.gameObject), ("wasd", hints[0]), ("spaceKey", hints[1]), ("iKey", hints[2]));
        Usable<TextInteractable>("Sign", -4, 0, now, ("text", "A note on the wall: whoever wakes in this room must find the way out by going back in time."));
        Usable<Bucket>("Bucket", 4, 0, now);

        Usable<WaterBarrel>("WaterBarrel", 4, 4, now);
        Usable<OilBarrel>("OilBarrel", 8, 4, now);
        DoorLevel1 door = Door("Door", now), doorPast = Door("DoorPast", then);
        Add<ExitLevel1>(Trigger("ExitLevel1", 0, -10.5f, now, 4, 1));
        Add<ExitLevel1Past>(Trigger("ExitLevel1Past", 0, -10.5f, then, 4, 1));
        // Outside and the library door have no room root, so they exist once, at y = 500 and
        // above.
        Obj("Outside", 0, 500, null, "Outside");
        GameObject rubble = Obj("Rubble", -9.5f, -8, now, "Rubble"), hole = Obj("Hole", -9.5f, -8, now, "Hole", false);
        // The barrel's script exists only in the past. Its present counterpart,
        // GunPowderBarrelCopy, is a sprite with no script at the same local spot.
        GunPowderBarrel barrel = Usable<GunPowderBarrel>("GunPowderBarrel", -4, -4, then);
        // Both reactors share the barrel and both doors. Only the present one has presentTime set,
        // and only the past one has an InterfacePrefab.
        Usable<Reactor>("Reactor", 0, 4, now, ("barrel", barrel), ("door1", door), ("door2", doorPast), ("presentTime", true));
        Reactor reactorPast = Usable<Reactor>("ReactorPast", 0, 4, then, ("barrel", barrel), ("door1", door), ("door2", doorPast),
            ("InterfacePrefab", ReactorPanel()));
        Set(barrel, ("animator", barrel.gameObject.AddComponent<Animator>()), ("reactor", reactorPast),
            ("otherBarrel", Obj("GunPowderBarrelCopy", -4, -4, now, "GunPowderBarrel")), ("hole1", hole),
            ("hole2", Obj("HolePast", -9.5f, -8, then, "Hole", false)), ("rubble", rubble));
        // The key lies on top of the shelf, out of reach until the shelf is shaken.
        GameObject key = Trigger("Key", -8, 4.5f, now, 2, 2);
        key.AddComponent<SpriteRenderer>().sprite = new Sprite("Key");
        Shelf shelf = Usable<Shelf>("Shelf", -8, 4, now, ("key", Add<Key>(key).gameObject),
            ("InterfacePrefab", Prefab<SimpleInterface>(Obj("ShelfPanel", 0, 0, null, "ShelfPanel"))));
        // GetComponent returns the first BoxCollider2D, which is the 3 x 3 trigger that Usable
        // added, and widens it to 5 x 5. The solid 2 x 3 box is added afterwards so that it is not
        // the one resized.
        shelf.GetComponent<BoxCollider2D>().size = new Vector2(5, 5);
        Box(shelf.gameObject, 2, 3, false);

        Usable<LibraryDoor>("LibraryDoor", 0, 504, null);
        // The stairs start inactive on the fountain's spot, with a solid 2 x 2 box. ActivateStairs
        // receives both objects.
        GameObject fountain = Obj("Fountain", 6, 500, null, "Fountain"), stairs = Obj("Stairs", 6, 500, null, "Stairs", false);
        Box(stairs, 2, 2, false);
        stairs.AddComponent<Stairs>();
        Library(present, fountain, stairs);
    }

    /// <summary>
    /// The library at y = 743, whose lever walls exist in both times.
    /// </summary>
    private static void Library(PlayerController present, GameObject fountain, GameObject stairs)
    {
        Transform library = Obj("Library", 0, 743, null, null).transform, libraryPast = Obj("LibraryPast", 100, 743, null, null).transform;
        Add<ExitLevel1>(Trigger("LibraryExit", 0, -4, library, 4, 1));
        GameObject secretWall = Obj("SecretWall1", -8, 7, library, "Wall");
        // Book n stands at x = 4n - 16, so Book1 is at -12 and Book3 at -4. It has
        // sequencePosition n, and all three books share SecretWall1.
        for (int book = 1; book <= 3; book++)
        {
            Usable<FirstLibraryPuzzle>("Book" + book, 4 * book - 16, 4, library, ("secretWall", secretWall), ("sequencePosition", book));
        }
        GameObject bookPanel = Obj("BookPanel", 0, 0, null, "BookPanel");
        GameObject[] pages = Enumerable.Range(1, 3).Select(p => Obj("Page" + p, 0, 0, bookPanel.transform, "Page" + p, p == 1)).ToArray();
        // Only Page1 and NextPage start active. The whole panel is built before Prefab takes it
        // out of the scene.
        Usable<InterfaceInteractable>("Diary", 4, 4, library, ("InterfacePrefab", Prefab(Add<BookInterface>(bookPanel, ("pages", pages),
            ("nextPage", Add<Button>(Obj("NextPage", 4, -3, bookPanel.transform, "NextPage"))),
            ("previousPage", Add<Button>(Obj("PreviousPage", -4, -3, bookPanel.transform, "PreviousPage", false))),
            ("exitButton", Add<Button>(Obj("ExitBook", 4, -3, bookPanel.transform, "ExitBook", false)))))));

        GameObject numlock = Obj("NumlockPanel", 0, 0, null, "NumlockPanel");
        // There are four wheels, at x = -2.8, -1.05, 1.05 and 2.8. Each has ten digit objects, of
        // which only digit 0 starts active, so Wheel3Digit0 sits at x = 1.05.
        GameObject[][] digits = new[] { -2.8f, -1.05f, 1.05f, 2.8f }.Select((x, wheel) => Enumerable.Range(0, 10)
            .Select(d => Obj("Wheel" + (wheel + 1) + "Digit" + d, x, 0, numlock.transform, "Digit" + d, d == 0)).ToArray()).ToArray();
        Usable<NumlockObject>("Numlock", 8, 4, library, ("secretWall", Obj("SecretWall2", 8, 7, library, "Wall")),
            ("InterfacePrefab", Prefab(Add<Numlock>(numlock, ("selector", Obj("Selector", -2.8f, -1.5f, numlock.transform, "Selector")),
                ("firstNumber", digits[0]), ("secondNumber", digits[1]), ("thirdNumber", digits[2]), ("fourthNumber", digits[3]),
                ("wrongPassword", Obj("WrongPassword", 0, 2, numlock.transform, "WrongPassword", false))))));

        // The walls that ThirdLibraryPuzzle starts with.
        bool[] standing = { true, true, true, true, false, false, false, false, true, false, true };
        GameObject leverPanel = Obj("LeverPanel", 0, 0, null, "LeverPanel");
        // Wall i stands at x = i - 5 in both libraries and is active as standing[i] says, so Wall4
        // at x = -1 starts inactive in both times. Lever i sits at x = 1.25i - 2.5, and both its
        // up and down objects start inactive.
        Usable<ThirdLibraryPuzzle>("LeverPuzzle", 12, 4, library,
            ("physicalWalls", Enumerable.Range(0, 11).Select(i => Obj("Wall" + i, i - 5, 9, library, "Wall", standing[i])).ToArray()),
            ("otherPhysicalWalls", Enumerable.Range(0, 11).Select(i => Obj("WallPast" + i, i - 5, 9, libraryPast, "Wall", standing[i])).ToArray()),
            ("InterfacePrefab", Prefab(Add<Puzzle3Interface>(leverPanel,
                ("selector", Obj("Selector", -2.5f, -2, leverPanel.transform, "Selector")),
                ("leverUp", Enumerable.Range(0, 5).Select(i => Obj("LeverUp" + i, 1.25f * i - 2.5f, 0, leverPanel.transform, "LeverUp", false)).ToArray()),
                ("leverDown", Enumerable.Range(0, 5).Select(i => Obj("LeverDown" + i, 1.25f * i - 2.5f, 0, leverPanel.transform, "LeverDown", false)).ToArray()),
                // The markings of the first lever, where the selector starts, show at first.
                ("markings", Enumerable.Range(0, 11).Select(i => Obj("Marking" + i, i - 5, 3, leverPanel.transform, "Marking", i == 1 || i == 6 || i == 8)).ToArray())))));

        Add<ActivateStairs>(Trigger("ActivateStairs", 12, 0, library, 2, 2), ("stairs", stairs), ("fountain", fountain));
        GameObject darkness = Obj("Darkness", -10, -3, library, "Darkness");
        Add<Darkness>(Trigger("DarkArea", -6, -3, library, 4, 2), ("darkness", darkness));
        Add<DestroyLastDoor>(Trigger("LastDoor", -12, -3, library, 2, 2), ("darkness", darkness));
        GameObject pillar = Obj("Pillar", 4, -2, library, "Pillar");
        // Obj gave the pillar a SpriteRenderer through its sprite name, which is why GetComponent
        // finds one here.
        pillar.GetComponent<SpriteRenderer>().sortingOrder = 5;
        Add<SpriteLayerManager>(pillar, ("positionReference", present));
    }

    /// <summary>
    /// A door across the bottom of the room, its solid collider as wide as the room.
    /// </summary>
    private static DoorLevel1 Door(string name, Transform room)
    {
        // Usable already added a 3 x 3 trigger. The 20 x 1 solid box added next is the collider
        // stored as doorCollider.
        DoorLevel1 door = Usable<DoorLevel1>(name, 0, -8.5f, room);
        return Set(door, ("doorCollider", Box(door.gameObject, 20, 1, false)), ("animator", door.gameObject.AddComponent<Animator>()));
    }

    private static Reactor_panel ReactorPanel()
    {
        GameObject panel = Obj("Reactor_panel", 0, 0, null, "Reactor_panel");
        GameObject gauge = Obj("FuelGauge", -3, 0, panel.transform, "FuelGauge"), lever = Obj("Lever", 3, 0, panel.transform, "Lever");
        return Prefab(Add<Reactor_panel>(panel,
            ("fuelgauge", Add<FuelGauge>(gauge, ("animator", gauge.AddComponent<Animator>()))),
            ("lever", Add<LeverLevel1>(lever, ("animator", lever.AddComponent<Animator>()))),
            ("okButton", Add<Button>(Obj("OK", 2, -3, panel.transform, "OK"))),
            ("exitButton", Add<Button>(Obj("Exit", -2, -3, panel.transform, "Exit")))));
    }

    /// <summary>
    /// Keeps the panel's object out of the scene, as a prefab that only Instantiate copies.
    /// </summary>
    private static T Prefab<T>(T panel) where T : Component
    {
        // KeepOutOfScene removes the panel and its current children from Host's list, so Find and
        // Frame skip them. A child made after this call would stay in the scene.
        Host.KeepOutOfScene(panel.gameObject);
        return panel;
    }

    private static T Prefab<T>(GameObject panel) where T : Component
    {
        return Prefab(panel.AddComponent<T>());
    }

    private static GameObject Trigger(string name, float x, float y, Transform parent, float width, float height)
    {
        GameObject trigger = Obj(name, x, y, parent, null);
        Box(trigger, width, height, true);
        return trigger;
    }

    private static PlayerController Player(string name, float x)
    {
        GameObject player = Obj(name, x, 0, null, "player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Box(player, 1, 1, false);
        return Add<PlayerController>(player, ("animator", player.AddComponent<Animator>()));
    }

    /// <summary>
    /// An object with a sprite named after it and a 3 x 3 trigger as its range of use.
    /// </summary>
    private static T Usable<T>(string name, float x, float y, Transform parent, params (string, object)[] fields) where T : Component
    {
        GameObject usable = Obj(name, x, y, parent, name);
        Box(usable, 3, 3, true);
        return Add<T>(usable, fields);
    }

    private static GameObject Obj(string name, float x, float y, Transform parent, string sprite, bool active = true)
    {
        var obj = new GameObject(name);
        // The parent is set while the position is still zero, so the parent setter's
        // keep-world-position step changes nothing. The next line then gives the offset from the
        // parent: Slot1 at local (0, -1.49) under the inventory at (-7.8, -7.675) ends at (-7.8,
        // -9.165).
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null)
        {
            obj.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        }
        // An inactive object stays in Host's list, but Find and the frame's scripts skip it while
        // it or any parent is inactive.
        obj.SetActive(active);
        return obj;
    }

    private static BoxCollider2D Box(GameObject obj, float width, float height, bool trigger)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    private static T Add<T>(GameObject obj, params (string, object)[] fields) where T : Component
    {
        return Set(obj.AddComponent<T>(), fields);
    }

    /// <summary>
    /// Sets the component's fields by name, as the scene's serialized values would.
    /// </summary>
    private static T Set<T>(T component, params (string name, object value)[] fields) where T : Component
    {
        foreach (var (name, value) in fields)
        {
            FieldInfo field = null;
            // GetField does not return private fields declared on a base type, so the loop climbs
            // BaseType until some class declares the name. A name that no class declares walks up
            // to a null type and throws NullReferenceException.
            for (Type type = component.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // A value whose type does not fit the field makes SetValue throw ArgumentException.
            field.SetValue(component, value);
        }
        return component;
    }
}

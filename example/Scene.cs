// The game's one scene, built in code from the classes of src/ with their fields set as the scene
// sets them. The room exists twice: the present at x = 0 and the past at x = 100.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Game
{
    private static void Build()
    {
        PlayerController present = Player("PlayerPresent", 0), past = Player("PlayerPast", 100);
        GameObject camera = Obj("Camera", 0, 0, null, null);
        CameraFollow follow = Add<CameraFollow>(camera, ("playerPresent", present), ("playerPast", past));
        GameObject textbox = Obj("Textbox", 0, -10, camera.transform, "textbox");
        Text text = Obj("Text", 0, 0, textbox.transform, null).AddComponent<Text>();
        Add<Textbox>(textbox, ("instance", text), ("player1", present), ("player2", past));
        GameObject inventory = Obj("Inventorybox", -7.8f, -7.675f, camera.transform, null);
        GameObject[] slots = Enumerable.Range(1, 4).Select(i => Obj("Slot" + i, 0, -1.49f * i, inventory.transform, null)).ToArray();
        Array.ForEach(slots, slot => slot.AddComponent<SpriteRenderer>());
        Inventorybox box = Add<Inventorybox>(inventory, ("slots", slots));
        foreach (PlayerController player in new[] { present, past })
        {
            Set(player, ("timeZone", player == present ? -100 : 100), ("mainCamera", follow),
                ("otherPlayer", player == present ? past : present), ("inventory", box));
        }
        ItemAsset items = Obj("ItemAsset", 0, 0, null, null).AddComponent<ItemAsset>();
        foreach (FieldInfo field in typeof(ItemAsset).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            field.SetValue(items, new Sprite(field.Name));
        }
        GameObject[] hints = new[] { "wasd", "spaceKey", "iKey" }.Select(n => Obj(n, 0, 3, camera.transform, n, false)).ToArray();

        Transform now = Obj("Present", 0, 0, null, null).transform, then = Obj("Past", 100, 0, null, null).transform;
        TimeRift rift = Usable<TimeRift>("TimeRift", -8, -4, now), riftPast = Usable<TimeRift>("TimeRiftPast", -8, -4, then);
        Set(rift, ("otherTime", riftPast)).gameObject.AddComponent<Animator>();
        Set(riftPast, ("otherTime", rift)).gameObject.AddComponent<Animator>();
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
        Obj("Outside", 0, 500, null, "Outside");
        GameObject rubble = Obj("Rubble", -9.5f, -8, now, "Rubble"), hole = Obj("Hole", -9.5f, -8, now, "Hole", false);
        GunPowderBarrel barrel = Usable<GunPowderBarrel>("GunPowderBarrel", -4, -4, then);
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
        shelf.GetComponent<BoxCollider2D>().size = new Vector2(5, 5);
        Box(shelf.gameObject, 2, 3, false);
    }

    /// <summary>
    /// A door across the bottom of the room, its solid collider as wide as the room.
    /// </summary>
    private static DoorLevel1 Door(string name, Transform room)
    {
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
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        if (sprite != null)
        {
            obj.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        }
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
            Type type = component.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }
}

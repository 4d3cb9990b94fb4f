// The scene builders of the start: they do Unity's scene loading for the lobby (build index 0) and the run
// (build index 1). Each creates the objects that the scripts use, then fills the scripts' object fields by
// their names, as Unity does from its scene files. No scene files: art is blank, sprites are placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer numbers, not masks; a mask is built as 1 &lt;&lt; layer, so GroundLayer gives 256 and
    /// BadLayer gives 512.
    /// </summary>
    public const int GroundLayer = 8, BadLayer = 9;
    /// <summary>
    /// Shared x of every character in the run; all eight start at (-4, -3.5).
    /// </summary>
    public const float CharX = -4;

    /// <summary>
    /// Scripts added since the last Wire; each scene builder must end with Wire, which both reads
    /// and clears this list.
    /// </summary>
    private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    public static void Register()
    {
        // The indices match the build indices passed to SceneManager.LoadScene: 0 for the lobby
        // and 1 for the run.
        Host.RegisterScene(0, Lobby);
        Host.RegisterScene(1, Run);
    }

    private static void Lobby()
    {
        var cam = Obj("mainCam");
        cam.AddComponent<Camera>();
        Add<LobbyPanelSwitcher>(cam);
        Add<selectThing>(cam);
        Add<doubleJump>(cam);
        Add<sceneSwitcher>(cam);
        Add<StartUp>(cam);
        Add<notify>(cam);
        // ToDictionary calls Obj once per name right away, so all thirteen panels exist as root
        // objects before their children are added.
        var panels = new[] { "lobbyPanel", "settingsPanel", "charPanel", "char1Panel", "mapPanel", "statsPanel", "achsPanel",
            "achs1Panel", "achs2Panel", "achsOrCardsPanel", "cardsPanel", "chestsPanel", "chestPanel" }.ToDictionary(n => n, n => Obj(n));
        // Gives achsImg1 to achsImg5 under achsPanel and achsPlayImg1 to achsPlayImg5 under
        // achs1Panel.
        for (int i = 1; i <= 5; i++)
        {
            Obj("achsImg" + i, panels["achsPanel"]);
            Obj("achsPlayImg" + i, panels["achs1Panel"]);
        }
        Obj("achsimgImg6", panels["achs2Panel"]);
        string[] chars = { "char1", "char2", "char3", "char4" }, specials = { "charRicky", "charMatt", "charHypno", "charMysto" };
        for (int i = 0; i < 4; i++)
        {
            // Spreads the four slots at x = -3, -1, 1 and 3 for i = 0 to 3.
            Obj(chars[i], panels["charPanel"], -3 + 2 * i);
            Obj(specials[i], panels["char1Panel"], -3 + 2 * i);
            Obj(specials[i] + "Img", panels["char1Panel"], -3 + 2 * i);
        }
        Obj("selectImageChar", panels["charPanel"]);
        Obj("selectImageChar1", panels["char1Panel"]);
        TextObj("HypnoCoins", panels["char1Panel"]);
        TextObj("MystoCoins", panels["char1Panel"]);
        Obj("map1", panels["mapPanel"], -2);
        Obj("map2", panels["mapPanel"], 2);
        Obj("selectImageMap", panels["mapPanel"]);
        foreach (var name in new[] { "played", "score", "totalScore" }) TextObj(name, panels["statsPanel"]);
        // The Toggle component lets Wire fill a Toggle-typed field named doubleJumpToggle, since
        // Set converts an object to the field's component type.
        Obj("doubleJumpToggle", panels["settingsPanel"]).AddComponent<Toggle>();
        // Wire only fills GameObject and Component fields, so the list of cards is set by hand
        // below.
        var cards = new List<card>();
        foreach (var name in new[] { "cardScoreJumpBoost", "cardScoreMultiplier", "cardScoreFreeze" }) TextObj(name, panels["cardsPanel"]);
        for (int i = 1; i <= 3; i++)
        {
            var cardObj = Obj("card" + i, panels["cardsPanel"]);
            // All three cards have children with the same names; Wire looks below each card's own
            // object first, so every card gets its own images. The backside starts inactive.
            Obj("cardImg", cardObj).AddComponent<Image>();
            Obj("cardBacksideImg", cardObj).AddComponent<Image>().gameObject.SetActive(false);
            cards.Add(Add<card>(cardObj));
        }
        Set(cam.GetComponent<LobbyPanelSwitcher>(), "cards", cards);
        TextObj("scoreInv", panels["chestsPanel"]);
        var chestObj = Obj("chest", panels["chestPanel"]);
        Obj("closedChest", chestObj);
        Obj("openChest", chestObj);
        foreach (var name in new[] { "cardJumpBoost", "cardMultiplier", "cardFreeze" })
        {
            var reward = Obj(name, chestObj);
            // Chest rewards start hidden, at zero scale and inactive.
            reward.transform.localScale = new Vector3(0, 0, 0);
            reward.SetActive(false);
        }
        Set(Add<chest>(chestObj), "speed", 0.05f);
        // A null parent makes the logo a root object.
        Add<logoColor>(TextObj("logo", null));
        Add<ButtonBeauty>(Obj("button"));
        var animation = Obj("animation");
        animation.AddComponent<Image>();
        var player = Add<imgAnimator>(animation);
        // Three named sprites give the animator frames to cycle through.
        Set(player, "imgs", new List<Sprite> { new Sprite { name = "frame1" }, new Sprite { name = "frame2" }, new Sprite { name = "frame3" } });
        Set(player, "playOnStart", true);
        Set(player, "replay", true);
        // Both bobbing objects are roots, at (0, 2) and (2, 2).
        Add<translateFromToFrom>(Obj("bobbing", null, 0, 2));
        Add<translateFromToFromReverse>(Obj("bobbingReverse", null, 2, 2));
        // Wire must come last, once every named object exists, or some fields would stay empty.
        Wire();
    }

    private static void Run()
    {
        var cam = Obj("mainCam");
        cam.AddComponent<Camera>();
        var loader = Add<loadMapChar>(cam);
        // A string field is not filled by Wire, so it is set to an empty string here.
        Set(loader, "collected", "");
        Set(Add<generator>(cam), "speed", 10f);
        Add<GamePanelSwitcher>(cam);
        // The cast turns 1 << 9 = 512 into a LayerMask that selects only BadLayer.
        Set(Add<endProofer>(cam), "bpLayerMask", (LayerMask)(1 << BadLayer));
        Set(Add<charControler>(cam), "jumpHeight", 32f);
        Add<sceneSwitcher>(cam);
        // The ground's box is 40×2 at y = -5, so its top is at y = -4. A character at y = -3.5
        // with the default 1×1 box has its bottom at -4 and so starts resting on it.
        var ground = Obj("ground", null, 0, -5);
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        foreach (var name in new[] { "char1", "char2", "char3", "char4", "charRicky", "charMatt", "charHypno", "charMysto" })
        {
            var character = Obj(name, null, CharX, -3.5f);
            character.tag = "Player";
            // Gravity scale 10 gives a fall speed gain of 98.1 units per second each second in the
            // Host physics step.
            character.AddComponent<Rigidbody2D>().gravityScale = 10;
            character.AddComponent<BoxCollider2D>();
            // Each character's onChar gets a mask of the ground layer only (256).
            Set(Add<onChar>(character), "pLayerMask", (LayerMask)(1 << GroundLayer));
        }
        var maps = new[] { Obj("map1"), Obj("map2") };
        var presets = new GameObject[2][];
        for (int m = 0; m < 2; m++)
        {
            presets[m] = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Builds pink1 to pink3 under map1 and cyan1 to cyan3 under map2, all at (20.54,
                // -3.5). Each has an obstacle child at the same point, with a 1×1 trigger on
                // BadLayer.
                var preset = presets[m][i] = Obj((m == 0 ? "pink" : "cyan") + (i + 1), maps[m], 20.54f, -3.5f);
                Add<onPreset>(preset);
                var obstacle = Trigger(Obj("obstacle", preset, 20.54f, -3.5f), 1);
                obstacle.layer = BadLayer;
            }
        }
        // An array is not a GameObject, so Set passes the preset arrays through unchanged.
        Set(cam.GetComponent<generator>(), "optionsPink", presets[0]);
        Set(cam.GetComponent<generator>(), "optionsCyan", presets[1]);
        // Coin puts each coin at the preset's x minus `ahead`: 20.54 - 5 = 15.54, or 13.54 for
        // RickyCoin with 7. MattCoin sits in pink1 and cyan1, Mysto and Ricky in cyan2, Hypno in
        // cyan3.
        Add<MattCoin>(Coin("MattCoinPink", presets[0][0], 5));
        Add<MattCoin>(Coin("MattCoinCyan", presets[1][0], 5));
        Add<MystoCoin>(Coin("MystoCoin", presets[1][1], 5));
        Add<RickyCoin>(Coin("RickyCoin", presets[1][1], 7));
        Add<HypnoCoin>(Coin("HypnoCoin", presets[1][2], 5));
        Obj("finishObject");
        var pausePanel = Obj("pausePanel");
        var gamePanel = Obj("gamePanel");
        var endPanel = Obj("endPanel");
        foreach (var name in new[] { "score", "bonusScore", "collection" }) TextObj(name, endPanel);
        // Sits at (4, 8) with a default 1×1 box collider.
        var pauseButton = Obj("pauseButton", gamePanel, 4, 8);
        pauseButton.AddComponent<BoxCollider2D>();
        Add<onPauseButton>(pauseButton);
        var freezeObj = Obj("freeze", gamePanel);
        Obj("button", freezeObj);
        TextObj("timeText", freezeObj);
        var power = Add<freeze>(freezeObj);
        // Each of the three fields gets the camera object, and Set turns it into the mainCam
        // component of that field's type.
        foreach (var field in new[] { "generator", "loader", "cC" }) Set(power, field, cam);
        var animator = Add<freezeAnimator>(Obj("freezeAnimator"));
        Obj("freezePanel", animator.gameObject);
        // The snowflake template is placed at (-100, -100), far from the play area.
        Obj("snowFlakePreFab", null, -100, -100).AddComponent<Image>();
        Set(animator, "fz", power);
        Set(animator, "timeBetweenSnowFlakeSpawning", 0.2f);
        Set(animator, "minTimeLeftForSpawning", 0.2f);
        Wire();
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates; the Transform keeps
    /// them as an offset from the parent.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    private static GameObject TextObj(string name, GameObject parent)
    {
        var o = Obj(name, parent);
        // Text starts as an empty string rather than null.
        o.AddComponent<Text>().text = "";
        return o;
    }

    /// <summary>
    /// Makes a size×size trigger box, so it reports entering but does not block.
    /// </summary>
    private static GameObject Trigger(GameObject o, float size)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = true;
        return o;
    }

    /// <summary>A coin in a preset, `ahead` units before its obstacle, at the character's height.</summary>
    private static GameObject Coin(string name, GameObject preset, float ahead)
    {
        // The coin is at y = -3.5 in world space, the characters' starting height, whatever the
        // preset's own y.
        var coin = Trigger(Obj(name, preset, preset.transform.position.x - ahead, -3.5f), 0.5f);
        coin.AddComponent<SpriteRenderer>();
        return coin;
    }

    /// <summary>
    /// Every script created through Add is recorded for the next Wire; components added with
    /// AddComponent directly are not wired.
    /// </summary>
    private static T Add<T>(GameObject o) where T : MonoBehaviour, new()
    {
        var b = o.AddComponent<T>();
        behaviours.Add(b);
        return b;
    }

    private static void Set(Component b, string field, object value)
    {
        // Private fields are found only on the script's own type; if the name does not exist, f is
        // null and the next line throws.
        var f = b.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // An object given for a component-typed field becomes that object's component of the
        // field's type, or null if it has none. Any other value is stored as is.
        f.SetValue(b, value is GameObject o && f.FieldType != typeof(GameObject) ? ComponentOf(o, f.FieldType) : value);
    }

    /// <summary>
    /// Fills each empty object field of the scene's scripts with the object of the field's name, looked for
    /// below the script's own object first, then in the whole scene (one object per name, as in a scene).
    /// </summary>
    private static void Wire()
    {
        foreach (var b in behaviours)
            foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // A field counts as serialized as in Unity: it is public or marked
                // [SerializeField].
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                bool objectField = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                // Fields already filled by Set, and fields of other types, are left alone.
                if (!serialized || !objectField || f.GetValue(b) != null) continue;
                // The search below the script's own object runs first, so repeated names such as
                // cardImg resolve per card. Otherwise Host.Find takes the first object of that
                // name in creation order.
                var found = Host.Objects.FirstOrDefault(o => o.name == f.Name && Below(o, b.gameObject)) ?? Host.Find(f.Name);
                if (found != null) Set(b, f.Name, found);
            }
        // Clearing the list keeps the next scene's Wire from touching scripts of a scene that is
        // gone.
        behaviours.Clear();
    }

    /// <summary>
    /// True only for real descendants; an object is not Below itself.
    /// </summary>
    private static bool Below(GameObject o, GameObject root) =>
        o.transform.parent != null && (o.transform.parent.gameObject == root || Below(o.transform.parent.gameObject, root));

    /// <summary>
    /// Calls GetComponent&lt;T&gt; with a type known only at run time; it gives null when the
    /// object has no such component. Program.Call uses it too.
    /// </summary>
    public static object ComponentOf(GameObject o, Type type) =>
        typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(o, null);
}

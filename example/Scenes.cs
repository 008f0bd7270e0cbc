// The host's part in place of the engine's scene files: builds scene 0 (the game) and scene 1 (the
// shop) in code with the stand-in's calls. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The loaded scene's buttons by name: the object that must be active, and what a click calls.</summary>
    public static readonly Dictionary<string, (GameObject shown, Action click)> Buttons = new Dictionary<string, (GameObject, Action)>();
    public static int Current;
    /// <summary>Scene 0's enemy prefabs.</summary>
    public static GameObject[] Enemies;

    public static void Register()
    {
        SceneManager.Register(0, Game);
        SceneManager.Register(1, Shop);
    }

    static GameObject Make(string name, string tag = null, GameObject parent = null, Vector3 at = default, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = at;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        foreach (var (field, value) in fields) Engine.Set(component, field, value);
        return component;
    }

    static TextMeshProUGUI Text(string name, string text, string tag = null, GameObject parent = null)
    {
        var label = Add<TextMeshProUGUI>(Make(name, tag, parent));
        label.text = text;
        return label;
    }

    static AudioSource Sound(string name, string tag, bool loop = false)
    {
        var sound = Add<AudioSource>(Make(name, tag));
        sound.loop = loop;
        return sound;
    }

    static Collider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        var box = Add<Collider>(go);
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static void Button(string name, GameObject shown, Action click) => Buttons[name] = (shown, click);

    /// <summary>The characters, the same list in both scenes: 0 and 1 free, 2 for coins, 3 not released.</summary>
    static GameObject[] Characters() => new[] { ("Cube", 0, true), ("Ball", 0, true), ("Robot", 300, true), ("Ghost", 1000, false) }
        .Select(c =>
        {
            var chr = Make(c.Item1, "Player");
            Add<CubeBehaviour>(chr);
            Add<CharacterScript>(chr, ("name", c.Item1), ("price", c.Item2), ("isReleased", c.Item3));
            Add<StoreAnimation>(chr);
            Add<Rigidbody>(chr);
            Box(chr, new Vector3(1, 2, 1));
            Make("Feet", parent: chr, at: new Vector3(0, -0.6f, 0));
            return Engine.Prefab(chr);
        }).ToArray();

    static void Game()
    {
        Current = 0;
        Buttons.Clear();
        var camera = Make("Main Camera", "MainCamera");
        Add<Camera>(camera);
        Add<AudioSource>(camera).length = 0.5f;
        Sound("Music", "Music", loop: true).Play();
        Sound("JumpSound", "JumpSound");
        Sound("ComboSound", "ComboSound");
        Box(Make("Floor", "Floor", at: new Vector3(0, -0.5f, 20)), new Vector3(7, 1, 80));
        Box(Make("Finish", "Finish", at: new Vector3(0, 0, -4)), new Vector3(20, 20, 1), trigger: true);
        Make("Player", "Player");
        var lanes = new[] { -2, 0, 2 }.Select(x => Make("Lane" + x, at: new Vector3(x, 0, 0))).ToArray();

        var combo = Make("Combo");
        Add<ComboTextScript>(combo);
        Text("ComboText", "Combo!", parent: combo);
        Enemies = new[] { "Goblin", "Slime" }.Select(name =>
        {
            var enemy = Make(name, "Enemy");
            Add<Moving>(enemy, ("comboObject", Engine.Prefab(combo)));
            Add<Rigidbody>(enemy);
            Box(enemy, new Vector3(1, 1, 1));
            return Engine.Prefab(enemy);
        }).ToArray();
        var clouds = new[] { "Cloud", "BigCloud" }.Select(name =>
        {
            var cloud = Make(name);
            Add<CloudScript>(cloud, ("speed", 4f));
            return Engine.Prefab(cloud);
        }).ToArray();
        var particle = Engine.Prefab(Make("JumpParticle", "JumpParticle"));

        var spawners = lanes.Select(lane => Make("Spawner", at: lane.transform.position + new Vector3(0, 0.5f, 40))).ToArray();
        foreach (var spawner in spawners) Add<Spawn>(spawner, ("spawnObjects", Enemies));
        Add<CloudSpawn>(Make("CloudSpawner", at: new Vector3(5, 6, 30)), ("clouds", clouds));

        Text("Record", "0", "Record");
        Text("Money", "0", "Money");
        var score = Text("Score", "0");
        var hearts = Make("HealthBar", "HealthBar");
        var heart = Enumerable.Range(0, 3).Select(i => Make("Heart" + i, parent: hearts)).ToArray();
        var start = Make("StartButton", "StartButton");
        Add<TextCrossFade>(Text("StartText", "Swipe to play", parent: start).gameObject);
        var store = Make("StoreButton");
        var swipe = Make("SwipePanel", active: false);
        Add<Swipe>(swipe, ("one", lanes[0]), ("two", lanes[1]), ("three", lanes[2]), ("jumpParticle", particle));
        var pause = Make("PauseButton", active: false);
        Add<Image>(pause).sprite = new Sprite("pause");
        Add<Pause>(pause, ("pause", pause.GetComponent<Image>().sprite), ("play", new Sprite("play")), ("spawners", spawners), ("obj", new[] { swipe }));
        var bar = Make("ProgressBar", active: false);
        Add<PayScript>(bar);
        Add<Image>(Make("Fill", parent: bar));
        var resume = Make("ContinueButton", parent: bar, active: false);
        Text("Price", "", parent: bar);

        var obj = new[] { swipe, pause };
        var count = Add<Count>(Make("Count", "Count"), ("countobj", score.gameObject), ("spawners", spawners), ("obj", obj),
            ("activeObj", new[] { start, store }), ("objdeath", new[] { resume }), ("healthbar", heart), ("progressbar", bar),
            ("chrs", Characters()));

        // Swipe hides the start button itself (Start, OnEnable): its Start finds it only while it is shown.
        Button("start", start, () =>
        {
            count.SetDefaults();
            foreach (var spawner in spawners) spawner.GetComponent<Spawn>().StartInvoke();
            foreach (var o in obj) o.SetActive(true);
            store.SetActive(false);
        });
        Button("pause", pause, () => pause.GetComponent<Pause>().Change());
        Button("continue", resume, count.ContinueToPlay);
        Button("store", store, count.ToStore);
    }

    static void Shop()
    {
        Current = 1;
        Buttons.Clear();
        var left = Make("LeftButton");
        var right = Make("RightButton");
        var store = Add<StoreScript>(Make("GameManager", "GameManager"), ("characterList", Characters()), ("leftButton", left), ("rightButton", right));
        Text("Money", "0", "Money");
        Sound("Cash", "Cash");
        var select = Make("SelectButton", "SelectButton");
        Add<Image>(select);
        Text("SelectText", "", parent: select);
        Text("ChrName", "", "ChrName");
        var back = Make("BackButton");
        Button("left", left, store.ChangeLeft);
        Button("right", right, store.ChangeRight);
        Button("select", select, store.SelectCharacter);
        Button("back", back, store.BackToGame);
    }
}

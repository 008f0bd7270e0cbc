// The start: plays the host's part. It builds the scenes, runs frames, turns typed commands into
// swipes, button clicks and keys, and prints what the screen shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public const string Usage = "commands: wait SECONDS | swipe left|right|up | click BUTTON | key A|Q";
    static readonly Dictionary<string, Vector2> Swipes = new Dictionary<string, Vector2>
    {
        ["left"] = new Vector2(-100, 0), ["right"] = new Vector2(100, 0), ["up"] = new Vector2(0, 100),
    };

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (Do(line)) Console.WriteLine(Screen());
        }
    }

    /// <summary>Registers the scenes, loads scene 0 and runs its first frame.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Carries out one typed command; false, with the usage line, when it is unknown.</summary>
    public static bool Do(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 2 ? words[0] : "")
        {
            case "wait" when float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Engine.Run(seconds);
                return true;
            case "swipe" when Swipes.TryGetValue(words[1], out var delta):
                Engine.Drag(delta);
                Engine.Frame();
                return true;
            case "click" when Scenes.Buttons.TryGetValue(words[1], out var button):
                if (!button.shown.activeInHierarchy)
                {
                    Console.WriteLine(words[1] + " is not shown");
                    return false;
                }
                int scene = Scenes.Current;
                button.click();
                Engine.Frame();
                if (Scenes.Current != scene) Engine.Run(0.04f); // the new scene's first frames
                return true;
            case "key" when Enum.TryParse<KeyCode>(words[1], out var key):
                Engine.Press(key);
                return true;
        }
        Console.WriteLine(Usage);
        return false;
    }

    /// <summary>What the screen shows: texts, buttons, sounds, countdown bars, hearts, and the player,
    /// enemies and clouds or the shop's row of characters.</summary>
    public static string Screen()
    {
        var lines = new List<string>
        {
            "texts: " + string.Join(", ", Object.FindObjectsOfType<TextMeshProUGUI>()
                .Select(t => $"{t.gameObject.name} \"{t.text}\"" + (t.alpha < 1 ? " (faded)" : ""))),
            "buttons: " + string.Join(", ", Scenes.Buttons.Where(b => b.Value.shown.activeInHierarchy).Select(b => b.Key + Look(b.Value.shown))),
            "sounds: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.gameObject.name)),
        };
        var bars = Object.FindObjectsOfType<Image>().Where(i => i.fillAmount < 1).Select(i => $"{i.gameObject.name} {i.fillAmount:0.00}");
        if (bars.Any()) lines.Add("bars: " + string.Join(", ", bars));
        var hearts = GameObject.FindGameObjectWithTag("HealthBar");
        if (hearts) lines.Add("hearts: " + Object.FindObjectsOfType<Transform>().Count(t => t.parent == hearts.transform));
        if (Scenes.Current == 0)
        {
            var player = GameObject.FindGameObjectWithTag("Player").transform;
            lines.Add($"player {player.GetComponent<CharacterScript>()?.name}: x {player.position.x:0.00}, y {player.position.y:0.00}"
                + (player.localRotation.y != 0 ? ", spinning" : "") + (GameObject.FindGameObjectWithTag("JumpParticle") ? ", jump particle" : ""));
            var enemies = GameObject.FindGameObjectsWithTag("Enemy");
            lines.Add($"enemies: {enemies.Length}" + string.Concat(enemies.Select(e => $" [x {e.transform.position.x:0.0} z {e.transform.position.z:0.0}]")));
            lines.Add("clouds:" + string.Concat(Object.FindObjectsOfType<CloudScript>().Select(c => $" [z {c.transform.position.z:0.0}]")));
        }
        else
            lines.Add("row: " + string.Join(", ", Object.FindObjectsOfType<CharacterScript>()
                .Select(c => $"{c.name} at x {c.transform.position.x:0} size {c.transform.localScale.x:0}")));
        return string.Join(Environment.NewLine, lines.Select(l => "  " + l));
    }

    static string Look(GameObject button)
    {
        var image = button.GetComponent<Image>();
        if (!image) return "";
        return image.sprite ? $" ({image.sprite.name})" : image.color.Equals(Color.green) ? " (green)" : "";
    }
}

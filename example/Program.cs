// The start: does the engine's part for the scripts in src/. It builds level "Main" (0) and level "Game"
// (1) as their scenes would, with blank named placeholders for art and sounds, then takes host events,
// one a line on standard input, runs one frame after each and prints the level. It adds no game logic.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Events = "events: frame | click X Y | screen W H | load NAME | move X | score N | gameover";

    static Program()
    {
        Engine.levels = new[] { "Main", "Game" };
        Engine.build = Build;
    }

    public static void Main()
    {
        Application.LoadLevel(0);
        for (string line; (line = Console.ReadLine()) != null;)
            Console.Write(Run(line));
    }

    // Hands one event on to the level, runs a frame and returns what it printed.
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Vector2? click = null;
        try
        {
            switch (words.FirstOrDefault() + " " + words.Length)
            {
                case "frame 1":
                    break;
                case "click 3":
                    click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    break;
                case "screen 3":
                    Screen.width = int.Parse(words[1]);
                    Screen.height = int.Parse(words[2]);
                    break;
                case "load 2" when Engine.levels.Contains(words[1]):
                    Application.LoadLevel(words[1]);
                    break;
                case "move 2":
                    var x = float.Parse(words[1]);
                    foreach (var o in Engine.objects.Where(o => o.name == "Player" || o.name == "Main Camera"))
                        o.transform.position.x = x;
                    break;
                case "score 2":
                    Hud()?.setScore(int.Parse(words[1]));
                    break;
                case "gameover 1":
                    Hud()?.setGameOver(true);
                    break;
                default:
                    return Events + "\n";
            }
        }
        catch (FormatException)
        {
            return Events + "\n";
        }
        Engine.Frame(click);
        var music = Engine.objects.Select(o => o.audio).Any(a => a?.clip.name == "music" && a.isPlaying);
        var text = $"level {Application.loadedLevelName}, timeScale {Time.timeScale}, SoundFx {PlayerPrefs.GetInt("SoundFx", 1)}, music {(music ? "on" : "off")}\n";
        foreach (var o in Engine.objects)
            text += $"  {o.name} at ({o.transform.position.x}, {o.transform.position.y}, {o.transform.position.z})\n";
        foreach (var drawn in GUI.drawn)
            text += "  " + drawn + "\n";
        return text;
    }

    static Game_GUI Hud() => Engine.objects.SelectMany(o => o.components).OfType<Game_GUI>().FirstOrDefault();

    static void Build(string level)
    {
        var skin = new GUISkin { name = "skin" };
        var music = (AudioSource)new GameObject(level == "Main" ? "Music" : "BgSound").AddComponent(typeof(AudioSource));
        music.clip = new AudioClip { name = "music" };
        if (level == "Main")
        {
            var menu = (Sound_UI)new GameObject("Sound_UI").AddComponent(typeof(Sound_UI));
            menu.obj = music;
            menu.gui = skin;
            return;
        }
        new GameObject("Main Camera").tag = "MainCamera";
        var player = new GameObject("Player");
        var tile = new GameObject("bg_tile");
        tile.AddComponent(typeof(DestroyOffObj));
        Engine.objects.Remove(tile); // the tile prefab is an asset, not a live object of the level
        var background = (background_moving)new GameObject("Background").AddComponent(typeof(background_moving));
        background.player = player;
        background.bg_ = tile;
        // On its own object, so that the AudioSource it adds is the click and BgSound keeps the music.
        var hud = (Game_GUI)new GameObject("HUD").AddComponent(typeof(Game_GUI));
        hud.gui = skin;
        hud.Pause_bg = new Texture { name = "Pause_bg" };
        hud.popUp_bg = new Texture { name = "popUp_bg" };
        hud.butn_Sound = new AudioClip { name = "click" };
        hud.BgSound = music.gameObject;
        new GameObject("Ads").AddComponent(typeof(AdmobInterstitial));
    }
}

// The example: does the host's part. It starts the game server stand-in, loads MainMenu, runs
// frames of 1/30 s and reads one command a line: tap OBJECT METHOD [ARG], key KEY, wait SECONDS,
// show, quit. PlayerPrefs are kept in player.prefs between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// One frame of simulated time. The wait command turns seconds into frames by multiplying by
    /// 30, so that factor has to change along with this value.
    /// </summary>
    const float Frame = 1f / 30;

    public static void Main()
    {
        // This runs first, so every later read or write of a preference in this run uses
        // player.prefs.
        PlayerPrefs.UseFile("player.prefs");
        // The server lives for the whole session. It is disposed when input runs out or the loop
        // ends after a quit.
        using (new GameServer(ServerConstants.URL))
        {
            Scenes.Register();
            Engine.LoadScene("MainMenu");
            // One step lets the loaded scene run its first frame before the first command is read.
            Engine.Step(Frame);
            Console.WriteLine("Commands: tap OBJECT METHOD [ARG], key KEY, wait SECONDS, show, quit");
            string line;
            // The loop ends when ReadLine returns null at the end of input, or once the engine
            // reports a quit, as after the quit command.
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            {
                try
                {
                    // Empty entries are dropped, so repeated spaces add no blank words and a blank
                    // line gives an empty array.
                    Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    // A failing command is printed and the loop goes on. Examples are a missing
                    // word that indexes past the array, an unknown key name or a number that
                    // doesn't parse.
                    Console.WriteLine("Error: " + e.Message);
                }
                // Preferences are saved after every command, including one that threw.
                PlayerPrefs.Save();
            }
        }
    }

    static void Run(string[] words)
    {
        // FirstOrDefault gives null for an empty word list, which the null case ignores.
        switch (words.FirstOrDefault())
        {
            case "tap":
                // GameObject.Find sees only active objects. The ?? throw turns a miss into an
                // error that the main loop prints.
                GameObject target = GameObject.Find(words[1]) ?? throw new ArgumentException("no active object " + words[1]);
                // An optional fourth word is the single argument, and without it null is sent. For
                // example, "tap X M 5" sends M to X with the string "5".
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                // One frame runs after the message so its effects are in place before the next
                // command.
                Engine.Step(Frame);
                break;
            case "key":
                // Enum.Parse throws on a name that is not a KeyCode member, and the main loop
                // reports it.
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Step(Frame);
                break;
            case "wait":
                // Every whole or partial frame counts. For example, wait 0.5 gives 15 steps, and
                // wait 1.25 gives 37.5, so i runs 0 to 37 for 38 steps.
                for (int i = 0; i < float.Parse(words[1]) * 30; i++)
                    Engine.Step(Frame);
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                // This only asks the engine to quit. The loop sees it through HasQuit before
                // reading another line.
                Application.Quit();
                break;
            case null:
                break;
            default:
                Console.WriteLine("Unknown command " + words[0]);
                break;
        }
    }

    // The screen as text: the scene, the menu's view, bars and music, its screens, texts and what moves.
    public static string Show()
    {
        var text = new StringBuilder("Scene " + Application.loadedLevelName + "\n");
        // A single snapshot of the engine's objects, so every section below works from the same
        // set.
        List<GameObject> live = Engine.Objects.ToList();
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        // The view, bar and music lines appear only when a MainMenu object is found.
        if (menu != null)
            text.Append("View " + menu.currentView + "\n"
                + "XP bar " + menu.levelBar.localScale.x.ToString("0.00") + "\n"
                + "Energy bar " + menu.EnergyBar.localScale.x.ToString("0.00") + "\n"
                + "Music " + (menu.BG.GetComponent<AudioSource>().isPlaying ? "plays" : "is off") + "\n");
        // Every object with a position-array tween counts as a screen.
        var screens = live.Select(g => g.GetComponent<AnimateTweenUsingPositionArray>()).Where(s => s != null).ToList();
        // A screen counts as shown when it sits at positions[0]. Unity's Vector3 == compares
        // approximately, so a screen whose tween has finished matches.
        text.Append("Shown: " + string.Join(", ", screens.Where(s => s.transform.localPosition == s.positions[0]).Select(s => s.name)) + "\n");
        // A screen at none of its stored positions is mid-tween. A screen resting at positions[1]
        // is hidden and appears in neither list.
        text.Append("Moving: " + string.Join(", ", screens.Where(s => !s.positions.Contains(s.transform.localPosition)).Select(s => s.name)) + "\n");
        // Popups are matched by object name only. Any live object with that name counts as open.
        foreach (string popup in new[] { "errorScreen", "suggestionScreen" })
            if (live.Any(g => g.name == popup))
                text.Append(popup + " is open\n");
        // A label on a hidden screen is not seen.
        foreach (TextMesh label in live.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null && t.text != ""
            && !(t.transform.parent?.GetComponent<AnimateTweenUsingPositionArray>() is AnimateTweenUsingPositionArray screen
                && screen.transform.localPosition == screen.positions[1])))
            text.Append(label.name + ": " + label.text + "\n");
        // Objects with any of these enemy or movement components are listed with their world
        // position.
        foreach (GameObject g in live.Where(g => g.GetComponent<EnemyScript>() != null || g.GetComponent<TrainMovement>() != null
            || g.GetComponent<TweenMovement>() != null || g.GetComponent<civillianPetrolling>() != null
            || g.GetComponent<ParaGlidingMovement>() != null || g.GetComponent<EnvironmentManager>() != null))
        {
            // Only objects that have an EnemyScript add a health value.
            EnemyScript enemy = g.GetComponent<EnemyScript>();
            text.Append(g.name + " at " + g.transform.position + (enemy != null ? " health " + enemy.health : "") + "\n");
        }
        PlayerScript player = Object.FindObjectOfType<PlayerScript>();
        if (player != null)
            text.Append(player.isPlayerDead() ? "Player is dead\n" : "Player health " + HealthManager.HealthValue + "\n");
        return text.ToString();
    }
}

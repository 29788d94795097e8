/*
 * Drives one scripted session through the engine host: it resets the engine, registers the scenes,
 * opens the main menu, clicks New Game and level 1, then steps single frames. Each frame it prints
 * changes of scene, beans and lives. It presses the jump key once per scene, when the runner's
 * controller first runs with time moving, and again whenever the paused Tutorial scene has the key
 * up; otherwise it releases a held key. The loop stops at the Win scene after eight more seconds,
 * at the lose flag, on a quit request or after 20000 frames, and a script exception makes the exit
 * code 1.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start example: plays the engine's host. It loads MainMenu, starts level 1 as the level button does, lets the runner
/// run (pressing the bound jump key once, and at each tutorial hint), prints what the game reports, and quits at the
/// Win scene or the lose screen.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // Logging stays on when GAME_LOG is unset or holds anything but exactly 0.
        Debug.unityLogger.logEnabled = Environment.GetEnvironmentVariable("GAME_LOG") != "0";
        // Reset must come before registration, since it empties the scene table along with every
        // object.
        Engine.Reset();
        Scenes.RegisterAll();
        Engine.LoadScene("MainMenu");
        Engine.Run(60);
        var saver = Saver.Instance;
        // Counts the unlocked flags of levels 1 to 10; index 0 is not read.
        Console.WriteLine("Save loaded: " + saver.isReady + ", green beans " + saver.greenBeans + ", gold beans " + saver.goldBeans
            + ", matches " + saver.matches + ", levels unlocked " + Enumerable.Range(1, 10).Count(i => saver.levels[i].unlocked));
        Console.WriteLine("Menu: screen " + WhichScreen.Instance.currentScreen + ", bean counter shows "
            + GameObject.Find("CanvasOnScreen/Points/GreenBeanText").GetComponent<Text>().text + ", language "
            + LocalizationManager.instance.language + " (" + LocalizationManager.instance.GetLocalizedValue("text_run") + ")"
            + (GameControler.Instance.tutorial ? ", new game: the tutorial comes first" : ""));

        GameObject.Find("CanvasOnScreen/MainButtons/NewGameButton").GetComponent<Button>().onClick.Invoke();
        Engine.Run(60);
        Console.WriteLine("New game button: the level map; level 1 clicked");
        LevelController.Instance.levels[0].GetComponent<Button>().onClick.Invoke();
        Engine.Run(30);
        // The difficulty is picked only when no tutorial is pending.
        if (!GameControler.Instance.tutorial) GameObject.Find("DifficultyPanel/EasyButton").GetComponent<Button>().onClick.Invoke();

        string scene = "MainMenu";
        int beans = 0, lives = -1;
        bool jumped = false, hint = false;
        // The key name stored under Jump is parsed as a KeyCode; a stored name that is not a
        // KeyCode member makes Enum.Parse throw.
        var jumpKey = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Jump", "Space"));
        for (int frame = 0; frame < 20000 && !Engine.QuitRequested; frame++)
        {
            Engine.Frame();
            var gc = GameControler.Instance;
            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                // Clearing these on every scene change gives each scene one jump press and a bean
                // count that starts from 0.
                jumped = false;
                beans = 0;
                Console.WriteLine("Scene " + scene + " loaded (" + gc.difficulty + ", lives " + gc.lifes + ", beans in level " + gc.allGreenBeansInLevel + ")");
                // At 60 frames a second this runs about 480 more frames before the loop ends.
                if (scene == "Win") { Engine.RunSeconds(8f); break; }
            }
            if (gc.greenBeansCollectedToCheckpoint != beans)
            {
                beans = gc.greenBeansCollectedToCheckpoint;
                Console.WriteLine("  green bean collected: " + beans + " of " + gc.allGreenBeansInLevel);
            }
            // Clearing the flag while time runs makes the next tutorial pause print its message
            // again.
            if (Time.timeScale > 0f) hint = false;
            if (gc.lifes != lives) { lives = gc.lifes; Console.WriteLine("  lives: " + lives); }
            var controller = PlayerAbilities.Instance ? PlayerAbilities.Instance.GetComponent<NewController>() : null;
            // No press is made while time is stopped, so the single per-scene jump lands during
            // play.
            if (controller && controller.enabled && Time.timeScale > 0f && !jumped)
            {
                jumped = true;
                Console.WriteLine("  the runner runs at x " + PlayerAbilities.Instance.transform.position.x.ToString("0.0") + "; jump key pressed");
                Input.Press(jumpKey);
            }
            else if (Time.timeScale == 0f && scene == "Tutorial" && !Input.GetKey(jumpKey))
            {
                if (!hint) Console.WriteLine("  tutorial hint shown; jump key pressed");
                hint = true;
                Input.Press(jumpKey);
            }
            else if (Input.GetKey(jumpKey)) Input.Release(jumpKey);
            if (InputHandler.Instance && InputHandler.Instance.loose)
            {
                Console.WriteLine("Caught by the monster: the lose screen shows (lives " + gc.lifes + ")");
                break;
            }
        }
        if (SceneManager.GetActiveScene().name == "Win")
            Console.WriteLine("Run won: highscore " + saver.levels[1].highscore + ", level 1 completed " + saver.levels[1].completed
                + ", level 2 unlocked " + saver.levels[2].unlocked + ", green beans " + saver.greenBeans + ", gold beans " + saver.goldBeans);
        foreach (var e in Engine.Exceptions) Console.WriteLine("Script error: " + e.GetType().Name + ": " + e.Message);
        Application.Quit();
        return Engine.Exceptions.Count == 0 ? 0 : 1;
    }
}

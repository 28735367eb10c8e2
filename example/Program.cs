// The engine host's part, on the stand-in engine in stubs/UnityEngine: sets up each scene's objects
// as the scene would, runs frames of simulated time and plays the phone's tilts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

    public const float frame = 0.05f;
    static Dictionary<Text, string> shown = new Dictionary<Text, string>();

    /// <summary>
    /// LEVEL [down|up]...: taps category LEVEL, plays each move and ends once the results are shown.
    /// </summary>
    public static int Main(string[] args) {

        if(args.Length == 0 || !int.TryParse(args[0], out int level) || level < 1 || level > 30) {
            Console.Error.WriteLine("usage: LEVEL (1 to 30) [down|up]...");
            return 1;
        }
        Open("Start Menu");
        Run(frame);

        var locks = Find<UnlockCategory>();
        if(level >= 21 && locks.CategoriesArray[level - 21].activeSelf) {
            // The lock overlay takes the tap: its button opens the unlock panel and asks for an ad.
            locks.unlockFeaturePanel.SetActive(true);
            locks.ChooseCategory(level - 21);
            locks.ShowRewardedAd();
            Run(frame);
            return 0;
        }

        Find<_GUIManager>().categoryButtonPressed(level);
        Input.deviceOrientation = DeviceOrientation.FaceUp;
        Run(1);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        RunUntil(() => Host.scene == "Game01");
        foreach(string move in args.Skip(1)) {
            Input.deviceOrientation = move == "down" ? DeviceOrientation.FaceDown : DeviceOrientation.FaceUp;
            Run(1);
            Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
            Run(2);
        }
        // Result clears the round's lists once it has shown the last word.
        RunUntil(() => Host.scene == "Result" && WordStorage.finalList.Count == 0);
        return 0;
    }

    public static void Open(string scene) {

        Host.setUpScene = SetUp;
        Host.Load(scene);
    }

    /// <summary>
    /// Runs frames for the given simulated seconds, printing each visible text that appears or
    /// changes.
    /// </summary>
    public static void Run(float seconds) {

        for(int i = 0; i < Math.Round(seconds / frame); i++) {
            Host.Frame(frame);
            var now = new Dictionary<Text, string>();
            foreach(var text in Host.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Text>()).Where(t => t != null)) {
                string colour = text.color.Equals(Color.white) ? " (white)" : text.color.Equals(Color.black) ? " (black)" : "";
                now[text] = text.text + colour;
                if(text.text != "" && (!shown.TryGetValue(text, out string before) || before != now[text])) {
                    Console.WriteLine(text.gameObject.name + ": " + now[text]);
                }
            }
            shown = now;
        }
    }

    /// <summary>
    /// Runs frames until done, for two minutes of simulated time at most.
    /// </summary>
    public static void RunUntil(Func<bool> done) {

        for(int i = 0; i < 120 / frame && !done(); i++) {
            Run(frame);
        }
    }

    public static T Find<T>() where T : class {

        return Host.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static GameObject Panel(string name, string text, bool active) {

        var panel = new GameObject(name);
        panel.AddComponent<Text>().text = text;
        panel.SetActive(active);
        return panel;
    }

    static void SetUp(string scene) {

        Console.WriteLine("== " + scene);
        if(scene == "Start Menu") {
            new GameObject("Menu").AddComponent<_GUIManager>();
            var unlock = new GameObject("Unlock Category").AddComponent<UnlockCategory>();
            unlock.CategoriesArray = Enumerable.Range(21, 10).Select(level => new GameObject("Lock " + level)).ToArray();
            unlock.SuccessPanel = Panel("Success", "Category unlocked!", false);
            unlock.failPanel = Panel("Fail", "No ad to watch now, try again later", false);
            unlock.unlockFeaturePanel = Panel("Unlock", "Watch an ad to unlock this category", false);
            new GameObject("Category List").AddComponent<ScrollREct>().scrollRectEdit = new GameObject("Scroll View").AddComponent<ScrollRect>();
            Orientation(1);
        } else if(scene == "Tutorial") {
            new GameObject("Tutorial").AddComponent<_GUIManager>();
        } else if(scene == "GetReady") {
            var ready = Panel("Get Ready", "", true).AddComponent<GetReadyGUI>();
            ready.getreadyFX = ready.GetComponent<AudioSource>();
            Orientation(2);
        } else if(scene == "Game01") {
            var camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            var words = camera.AddComponent<WordStorage>();
            words.uiText = Panel("Word", "", true);
            words.uiCorrect = Panel("Correct", "CORRECT", false);
            words.uiWrong = Panel("Pass", "PASS", false);
            Panel("Clock", "", true).AddComponent<CountdownTimer>().timer = 60;
            new GameObject("Pause").AddComponent<_GUIManager>();
            Orientation(2);
        } else if(scene == "Result") {
            var result = new GameObject("Result").AddComponent<Result>();
            // The prefab is not part of the scene; its clones are.
            result.resultDisplay = Panel("Result Word", "", true);
            Host.objects.Remove(result.resultDisplay);
            result.resultSpawn = new GameObject("Result Spawn");
            result.canvasParent = new GameObject("Canvas").AddComponent<RectTransform>();
            Panel("Score", "", true).AddComponent<scoreDisplayManager>();
            new GameObject("Buttons").AddComponent<_GUIManager>();
        }
    }

    static void Orientation(int flag) {

        new GameObject("Orientation").AddComponent<OrientationCheck>().flag = flag;
    }
}

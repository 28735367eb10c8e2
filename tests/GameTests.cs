/*
 * xUnit tests that drive the game's scripts through Program's host, frame by simulated frame. Each
 * test loads a scene with Program.Open, which clears Host.objects but leaves static state as it
 * is, so tests first reset the statics they depend on. Tilts are set on Input.deviceOrientation
 * before frames are run. The tests then check scene names, Text contents, panel states and the
 * static word and answer lists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

    /// <summary>
    /// Uses the same 0.05 s step as Program, so a duration of s seconds means Math.Round(s / 0.05)
    /// frames.
    /// </summary>
    const float frame = Program.frame;

    /// <summary>
    /// Host.Load drops objects but not statics, so the word lists, timer reps, timeScale and level
    /// left by an earlier round are reset here before Game01 is loaded.
    /// </summary>
    static WordStorage StartRound(int level) {
        WordStorage.lines.Clear();
        WordStorage.finalList.Clear();
        WordStorage.answerArray.Clear();
        CountdownTimer.timerReps = 1;
        Time.timeScale = 1;
        _GUIManager.currentLevel = level;
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Program.Open("Game01");
        // A single frame runs Awake, Start and the first Update for every new behaviour, so the
        // first word is expected to be on screen when this returns.
        Program.Run(frame);
        return Program.Find<WordStorage>();
    }

    /// <summary>
    /// For example, 0.15 s is 3 frames and 1 s is 20 frames with the tilt held.
    /// </summary>
    static void Hold(DeviceOrientation orientation, float seconds) {
        Input.deviceOrientation = orientation;
        Program.Run(seconds);
    }

    /// <summary>
    /// Checks between frames and gives up after 2400 frames (120 s), so a round that never ends
    /// still returns.
    /// </summary>
    static void RunUntilResult() {
        Program.RunUntil(() => Host.scene != "Game01");
    }

    [Fact]
    public void ChoosingACategoryOpensGetReadyAndKeepsTheLevel() {
        Program.Open("Start Menu");
        Program.Find<_GUIManager>().categoryButtonPressed(7);
        // LoadScene only records the scene; Host loads it at the end of a frame, so one frame must
        // run before Host.scene changes.
        Program.Run(frame);

        Assert.Equal("GetReady", Host.scene);
        Assert.Equal(7, _GUIManager.currentLevel);
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void GetReadyWaitsForUprightThenCountsThreeTwoOneIntoTheGame() {
        Input.deviceOrientation = DeviceOrientation.FaceUp;
        Program.Open("GetReady");
        var ready = Program.Find<GetReadyGUI>();
        var text = ready.GetComponent<Text>();
        // 60 frames face up; the prompt is expected to stay and the scene not to move on.
        Program.Run(3);
        Assert.Equal("Place on your Forehead", text.text);
        Assert.Equal("GetReady", Host.scene);

        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Program.Run(2 * frame);
        // Host clears every non-looping AudioSource at the start of each frame, so isPlaying is
        // true only if Play was called during the latest frame.
        Assert.True(ready.getreadyFX.isPlaying);
        var shown = new System.Collections.Generic.List<string> { text.text };
        float seconds = 2 * frame;
        // Bounded at 200 frames (10 s). The text is recorded whenever it differs from the last
        // recorded value, so each step of the countdown appears once.
        for(int i = 0; i < 200 && Host.scene == "GetReady"; i++) {
            Program.Run(frame);
            seconds += frame;
            if(shown.Last() != text.text) {
                shown.Add(text.text);
            }
        }
        Assert.Equal(new[] { "GET READY", "3", "2", "1" }, shown);
        Assert.Equal("Game01", Host.scene);
        // seconds starts at the two frames already run (0.1 s) and grows by 0.05 s per frame until
        // the scene becomes Game01.
        Assert.InRange(seconds, 4f, 4.2f);
    }

    [Fact]
    public void ARoundCountsHeldTiltsOnlyAndShowsEachNextWordOnceUpright() {
        var words = StartRound(1);
        var word = words.uiText.GetComponent<Text>();
        var camera = words.GetComponent<Camera>();
        string first = word.text;
        Assert.Contains(first, WordStorage.stringArray);

        // A 3-frame tilt followed by upright is expected to record no answer and keep the same
        // word.
        Hold(DeviceOrientation.FaceDown, 0.15f);
        Hold(DeviceOrientation.LandscapeLeft, 1.5f);
        Assert.Empty(WordStorage.answerArray);
        Assert.Equal(first, word.text);

        Hold(DeviceOrientation.FaceDown, 1);
        Assert.True(words.uiCorrect.activeSelf);
        Assert.Equal(Color.green, camera.backgroundColor);
        Assert.Equal(new[] { 1 }, WordStorage.answerArray);
        Assert.Equal(new[] { first }, WordStorage.finalList);
        Assert.Equal("", word.text);

        // After a correct answer the word stays blank for at least 0.5 s, and a different word
        // appears within the following second.
        Hold(DeviceOrientation.LandscapeLeft, 0.5f);
        Assert.Equal("", word.text);
        Hold(DeviceOrientation.LandscapeLeft, 1);
        Assert.False(words.uiCorrect.activeSelf);
        Assert.NotEqual(first, word.text);

        Hold(DeviceOrientation.FaceUp, 1);
        Assert.True(words.uiWrong.activeSelf);
        Assert.Equal(Color.red, camera.backgroundColor);
        Assert.Equal(new[] { 1, 0 }, WordStorage.answerArray);

        // Past the category's 25 words, the list starts over.
        for(int i = 0; i < 28; i++) {
            Hold(DeviceOrientation.LandscapeLeft, 0.5f);
            Hold(i % 2 == 0 ? DeviceOrientation.FaceDown : DeviceOrientation.FaceUp, 0.5f);
        }
        Assert.Equal(30, WordStorage.finalList.Count);
        Assert.Equal(25, WordStorage.finalList.Take(25).Distinct().Count());
    }

    [Fact]
    public void TheClockBeepsEachSecondLoopsAtTheEndAndLogsTheShownWordAsAPass() {
        var words = StartRound(2);
        var clock = Program.Find<CountdownTimer>();
        var beep = clock.GetComponent<AudioSource>();
        string shown = words.uiText.GetComponent<Text>().text;
        int beeps = 0;
        // 210 frames is 10.5 s. Because each beep counts only in the frame it starts (see above),
        // 10 beeps means one per second, and the clock reads 50 from 60.
        for(int i = 0; i < 210; i++) {
            Program.Run(frame);
            beeps += beep.isPlaying ? 1 : 0;
        }
        Assert.Equal(10, beeps);
        Assert.Equal("50", clock.GetComponent<Text>().text);
        Assert.False(beep.loop);

        // 45.5 s more brings the total to 56 s with the clock at 4. From then on the beep loops,
        // so Host no longer clears it each frame.
        Program.Run(45.5f);
        Assert.Equal("4", clock.GetComponent<Text>().text);
        Assert.True(beep.loop);
        Assert.True(beep.isPlaying);

        RunUntilResult();
        Assert.Equal("Result", Host.scene);
        // Nothing was answered, so the word on screen when time ran out is expected to be logged
        // once, as a pass (0).
        Assert.Equal(new[] { shown }, WordStorage.finalList);
        Assert.Equal(new[] { 0 }, WordStorage.answerArray);
    }

    [Fact]
    public void PauseStopsTheClockAndTheBeepUntilResumed() {
        StartRound(3);
        var gui = Program.Find<_GUIManager>();
        var clock = Program.Find<CountdownTimer>();
        var beep = clock.GetComponent<AudioSource>();
        // At 56 s the beep is looping, so the host's per-frame clearing does not apply to it, and
        // its being off after the pause must come from the game's scripts.
        Program.Run(56);
        string time = clock.GetComponent<Text>().text;

        gui.pauseTheGame(1);
        Program.Run(3);
        Assert.Equal(time, clock.GetComponent<Text>().text);
        Assert.False(beep.isPlaying);
        Assert.Equal("Game01", Host.scene);

        gui.pauseTheGame(2);
        Program.Run(1.5f);
        Assert.NotEqual(time, clock.GetComponent<Text>().text);
        Assert.True(beep.isPlaying);
    }

    [Fact]
    public void ResultsRevealTheWordsInPlayOrderWithTheirColoursThenClearTheRound() {
        StartRound(5);
        // One correct, one pass, then no tilt until time runs out, so three words are expected:
        // the two answered words and the one left on screen.
        Hold(DeviceOrientation.FaceDown, 1);
        Hold(DeviceOrientation.LandscapeLeft, 1.5f);
        Hold(DeviceOrientation.FaceUp, 1);
        Hold(DeviceOrientation.LandscapeLeft, 1);
        RunUntilResult();
        string[] played = WordStorage.finalList.ToArray();
        Assert.Equal(3, played.Length);

        // Reveal timing: none after 18 frames, one by 21 frames (1.05 s) and two by 23 frames
        // (1.15 s).
        Program.Run(0.9f);
        Assert.Empty(Revealed());
        Program.Run(0.15f);
        Assert.Single(Revealed());
        Program.Run(0.1f);
        Assert.Equal(2, Revealed().Length);
        Program.Run(0.5f);

        // Compares against played, which was copied before the Result scene ran, since the lists
        // are expected to be cleared afterwards.
        Assert.Equal(played, Revealed().Select(t => t.text));
        // Color is compared field by field through the struct's default Equals. The correct word
        // is white and the passes are black.
        Assert.Equal(new[] { Color.white, Color.black, Color.black }, Revealed().Select(t => t.color));
        Assert.Equal("1", Program.Find<scoreDisplayManager>().GetComponent<Text>().text);
        Assert.Empty(WordStorage.finalList);
        Assert.Empty(WordStorage.answerArray);
        Assert.Empty(WordStorage.lines);
    }

    /// <summary>
    /// Only clones match this name; Program removes the prefab from Host.objects, and its own name
    /// is "Result Word" anyway.
    /// </summary>
    static Text[] Revealed() {
        return Host.objects.Where(o => o.name == "Result Word(Clone)").Select(o => o.GetComponent<Text>()).ToArray();
    }

    [Fact]
    public void TheScoreCountsTheCorrectWordsAndStartsFromZeroEachRound() {
        // Level 6 with two "down" moves should score 2. The second run plays no moves, and the
        // score must read 0 even though scoreDisplayManager.score is static, because Start resets
        // it.
        Program.Main(new[] { "6", "down", "down" });
        Assert.Equal("2", Program.Find<scoreDisplayManager>().GetComponent<Text>().text);

        Program.Main(new[] { "6" });
        Assert.Equal("0", Program.Find<scoreDisplayManager>().GetComponent<Text>().text);
    }

    [Fact]
    public void PlayAgainKeepsTheCategoryAndBackToMenuLeavesIt() {
        // currentLevel is zeroed after the round, so ending up at 8 shows the level is restored
        // from the stored "CurrentLevel". The lists are checked before the frame runs, while the
        // scene change waits for that frame.
        PlayerPrefs.SetInt("CurrentLevel", 8);
        StartRound(8);
        RunUntilResult();
        _GUIManager.currentLevel = 0;
        Program.Find<_GUIManager>().playAgain();
        Assert.Empty(WordStorage.finalList);
        Program.Run(frame);
        Assert.Equal("GetReady", Host.scene);
        Assert.Equal(8, _GUIManager.currentLevel);

        StartRound(8);
        RunUntilResult();
        Program.Find<_GUIManager>().backToMenu();
        Assert.Empty(WordStorage.answerArray);
        Program.Run(frame);
        Assert.Equal("Start Menu", Host.scene);
    }

    [Fact]
    public void TheTutorialOpensAndClosesAndExitQuitsOnlyOnAndroid() {
        Program.Open("Start Menu");
        Program.Find<_GUIManager>().skipTutorialMenu(2);
        Program.Run(frame);
        Assert.Equal("Tutorial", Host.scene);
        Program.Find<_GUIManager>().skipTutorialMenu(1);
        Program.Run(frame);
        Assert.Equal("Start Menu", Host.scene);

        var gui = Program.Find<_GUIManager>();
        // Application.platform is a writable static here, so a test can choose which platform
        // exitMenu sees.
        Application.platform = RuntimePlatform.LinuxPlayer;
        gui.exitMenu();
        Assert.False(Application.hasQuit);
        Application.platform = RuntimePlatform.Android;
        gui.exitMenu();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void TheMenuIsPortraitWithItsListAtTheBottomAndTheGameLandscape() {
        Program.Open("Start Menu");
        Program.Run(frame);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // ScrollRect starts at 1, so 0 shows that a script moved the list to the bottom.
        Assert.Equal(0, Program.Find<ScrollRect>().verticalNormalizedPosition);

        Program.Open("GetReady");
        Program.Run(frame);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.False(Screen.autorotateToPortrait);
    }

    [Fact]
    public void ARewardedAdUnlocksTheChosenCategoryOnlyWhenWatchedToTheEnd() {
        Program.Open("Start Menu");
        Program.Run(frame);
        var unlock = Program.Find<UnlockCategory>();
        // Advertisement.testReady is false at this point, so no ad is ready and the fail panel is
        // expected.
        unlock.ChooseCategory(3);
        unlock.ShowRewardedAd();
        Assert.True(unlock.failPanel.activeSelf);

        try {
            Advertisement.testReady = true;
            unlock.failPanel.SetActive(false);
            unlock.unlockFeaturePanel.SetActive(true);
            Advertisement.testResult = ShowResult.Skipped;
            unlock.ShowRewardedAd();
            Assert.False(unlock.failPanel.activeSelf || unlock.SuccessPanel.activeSelf);
            Assert.True(unlock.CategoriesArray[3].activeSelf);

            Advertisement.testResult = ShowResult.Failed;
            unlock.ShowRewardedAd();
            Assert.True(unlock.failPanel.activeSelf);
            Assert.True(unlock.CategoriesArray[3].activeSelf);

            Advertisement.testResult = ShowResult.Finished;
            unlock.ShowRewardedAd();
            Assert.False(unlock.CategoriesArray[3].activeSelf);
            Assert.False(unlock.unlockFeaturePanel.activeSelf);
            Assert.True(unlock.SuccessPanel.activeSelf);
        } finally {
            // Resets testReady so later tests again find no ad ready.
            Advertisement.testReady = false;
        }

        Program.Open("Start Menu");
        Program.Run(frame);
        unlock = Program.Find<UnlockCategory>();
        // The lock objects are new and start active, so lock 3 being hidden must come from state
        // that outlives Host.Load.
        Assert.False(unlock.CategoriesArray[3].activeSelf);
        Assert.True(unlock.CategoriesArray[4].activeSelf);

        // Level 25 maps to lock index 4, which is still locked, so Main takes its lock branch.
        // With no ad ready, it stays on the Start Menu and shows the fail panel.
        Program.Main(new[] { "25" });
        Assert.Equal("Start Menu", Host.scene);
        Assert.True(Program.Find<UnlockCategory>().failPanel.activeSelf);
    }

    [Fact]
    public void EveryLevelHasAWordList() {
        // A bare GameObject is enough here, because readFileAndConvertToArray is called directly
        // rather than through a scene. lines is static and is cleared before each level.
        var words = new GameObject().AddComponent<WordStorage>();
        for(int level = 1; level <= 30; level++) {
            WordStorage.lines.Clear();
            words.readFileAndConvertToArray(level);
            Assert.True(WordStorage.stringArray.Length >= 22, "level " + level);
            Assert.DoesNotContain(WordStorage.stringArray, w => w.Trim() == "");
        }
    }
}

/*
 * Checks the level flow of the game manager and UI: task and enemy counters, completion rules and
 * their delays, tasks, targets, the shared goal, the intro and pause, saved unlocks, scene
 * loading, cutscenes and the loading screen. Most tests begin from Started() and then send trigger
 * messages or call manager and UI methods. Level.Run advances time to just before and just after
 * each delay. Results are read from panel activity, counter text, Time.timeScale,
 * Application.loadedLevel, PlayerPrefs and the console log each test captures.
 */
using System.Diagnostics;
using System.Threading;
using Invector.CharacterController;
using SelteMex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void TwoTasksShowTheCountersAndCompleteTheLevelOnceOneSecondLater()
    {
        Level level = Started();
        // The cash counter reads tasks completed over the level's tasks, which number 2 here.
        Assert.Equal("0 / 2", TextOf(level.ui.cash_text_UI));
        level.gameManager.TaskCompleted();
        level.gameManager.TaskCompleted();
        Assert.Equal("2 / 2", TextOf(level.ui.cash_text_UI));
        // Completion waits about one second: the panel is hidden at 0.9 seconds and shown by 1.1.
        // Completion also sets the player controller's time scale to 0.
        Level.Run(0.9f);
        Assert.False(level.ui.LevelCompletePanel.activeSelf);
        Level.Run(0.2f);
        Assert.True(level.ui.LevelCompletePanel.activeSelf);
        Assert.Equal(0, level.player.GetComponent<vTopDownController>().timeScale);
        Assert.Contains("GA screen Scene 0", log.ToString());

        // A failure called after completion must not bring up the failed panel.
        level.gameManager.CallLevelFailed(0);
        Level.Run(0.1f);
        Assert.False(level.ui.LevelFailedPanel.activeSelf);
    }

    /// <summary>
    /// Two kills meet levelEnemies of 2 in every case, so only the rule and the task count decide
    /// the outcome. EnemiesKilled completes with no tasks, Both needs both of the 2 tasks, and None
    /// does not complete even with both. Running 1.1 seconds covers the one-second completion
    /// delay.
    /// </summary>
    [Theory]
    [InlineData(GameManager.LevelCompleteWhen.EnemiesKilled, 0, true)]
    [InlineData(GameManager.LevelCompleteWhen.Both, 1, false)]
    [InlineData(GameManager.LevelCompleteWhen.Both, 2, true)]
    [InlineData(GameManager.LevelCompleteWhen.None, 2, false)]
    public void EachRuleEndsTheLevelOnlyWhenItsTargetsAreMet(GameManager.LevelCompleteWhen rule, int tasks, bool completes)
    {
        Level level = Started();
        level.gameManager.levelCompleteWhen = rule;
        level.gameManager.levelEnemies = 2;
        level.gameManager.EnemyKilled();
        level.gameManager.EnemyKilled();
        for (int i = 0; i < tasks; i++)
        {
            level.gameManager.TaskCompleted();
        }
        Level.Run(1.1f);
        Assert.Equal("2 / 2", TextOf(level.ui.people_text_UI));
        Assert.Equal(completes, level.ui.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void ATaskCountsOnceForThePlayerAndSwitchesItsObjects()
    {
        Level level = Started();
        TaskScript task = level.tasks[0];
        GameObject shown = new GameObject("Shown");
        shown.SetActive(false);
        GameObject hidden = new GameObject("Hidden");
        task.enableObjects = new[] { shown };
        task.disableObjects = new[] { hidden };

        // An Enemy-tagged collider leaves the counter at 0 / 2.
        task.gameObject.SendMessage("OnTriggerEnter", Tagged("Enemy"));
        Assert.Equal("0 / 2", TextOf(level.ui.cash_text_UI));
        // Two entries by the player count once. The counter shows 1 / 2, the task object
        // deactivates, its two object lists switch, and the pickup clip plays.
        task.gameObject.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        task.gameObject.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());

        Assert.Equal("1 / 2", TextOf(level.ui.cash_text_UI));
        Assert.False(task.gameObject.activeSelf);
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.Contains("PlayOneShot pickup", log.ToString());
    }

    [Fact]
    public void ThePlayerReachingATargetCompletesTheLevelTwoSecondsLater()
    {
        Level level = Started();
        // A Target-tagged collider entering the player locks input at once. The level completes
        // about two seconds later: not at 1.9 seconds, but by 2.1.
        level.player.SendMessage("OnTriggerEnter", Tagged("Target"));
        Assert.False(level.player.GetComponent<vTopDownController>().receiveLeftStickInput);
        Level.Run(1.9f);
        Assert.False(level.ui.LevelCompletePanel.activeSelf);
        Level.Run(0.2f);
        Assert.True(level.ui.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void TheGoalCompletesOnlyWhilePlayerAndPartnerAreBothInside()
    {
        Level level = Started();
        GameObject goal = new GameObject("Goal");
        goal.AddComponent<TargetScript>().gameManager = level.gameManager;
        Collider partner = Tagged("Partner");

        // The player leaves before the partner arrives, so the two are never inside together and
        // 2.1 seconds pass without completion. Once the player returns while the partner is still
        // inside, the same delay completes the level.
        goal.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        goal.SendMessage("OnTriggerExit", level.player.GetComponent<Collider>());
        goal.SendMessage("OnTriggerEnter", partner);
        Level.Run(2.1f);
        Assert.False(level.ui.LevelCompletePanel.activeSelf);

        goal.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        Level.Run(2.1f);
        Assert.True(level.ui.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void TheIntroFreezesTimeAndPauseAndResumeSwapPanelsAndTime()
    {
        Level level = Level.Build();
        // On the first step the intro freezes time at 0, shows the tutorial panel and hides the
        // fade panel. ResumeGame brings time back to 1.
        Engine.Step(0.02f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(level.ui.Tutorial_Intro_Panel.activeSelf);
        Assert.False(level.ui.FadePanel.activeSelf);

        level.ui.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        // Pausing freezes time, swaps the in-game UI for the pause panel and logs an interstitial
        // ad request marked Pause. Resuming reverses all three.
        level.ui.PauseGame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(level.ui.PausePanel.activeSelf);
        Assert.False(level.ui.InGameUI.activeSelf);
        Assert.Contains("CallInterstitialAd Pause", log.ToString());
        level.ui.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(level.ui.PausePanel.activeSelf);
        Assert.True(level.ui.InGameUI.activeSelf);
    }

    [Fact]
    public void CompletingUnlocksOnlyBeyondTheSavedLevelAndFailingShowsItsPanel()
    {
        // With 3 levels saved as unlocked, completing scene 3 raises the count to 4 and logs a
        // video ad.
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        SceneManager.LoadScene(3);
        Level level = Started();
        level.ui.LevelComplete();
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Contains("Unity Ads video shown", log.ToString());

        // Completing scene 2 must leave the saved count at 4, since scene 3 is already unlocked.
        SceneManager.LoadScene(2);
        level = Started();
        level.ui.LevelComplete();
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        level.ui.LevelFailed();
        Assert.True(level.ui.LevelFailedPanel.activeSelf);
        Assert.False(level.ui.InGameUI.activeSelf);
    }

    [Fact]
    public void NextLevelLoadsThreeRealSecondsLaterAndRestartAndMenuLoadAtOnce()
    {
        SceneManager.LoadScene(3);
        Level level = Level.Build();
        // After one step the intro has set the time scale to 0, so the three-second delay must run
        // on unscaled time. At 2.9 seconds the game is still on scene 3 with the loading screen
        // up; by 3.1 it is on scene 4.
        Engine.Step(0.02f);
        level.ui.LoadNextLevel();
        Level.Run(2.9f);
        Assert.True(level.ui.loading.activeSelf);
        Assert.Equal(3, Application.loadedLevel);
        Level.Run(0.2f);
        Assert.Equal(4, Application.loadedLevel);

        level = Level.Build();
        // Restart reloads scene 4 at once. The old UI is destroyed and so converts to false.
        level.ui.Restart();
        Assert.False(level.ui);
        Assert.Equal(4, Application.loadedLevel);
        // From scene 10 the next level is scene 0, and from scene 5 the main menu is scene 0. Both
        // are asserted without running any time.
        SceneManager.LoadScene(10);
        level = Level.Build();
        level.ui.LoadNextLevel();
        Assert.Equal(0, Application.loadedLevel);
        SceneManager.LoadScene(5);
        level = Level.Build();
        level.ui.GoToMainMenu();
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Starts a two-second cutscene on a camera object, with timeScaleAtStart set to 0.5, or to 0
    /// when it ignores time scale. At its end the cutscene switches the two given objects and
    /// brings the time scale to 1. One step starts it.
    /// </summary>
    EndCutscene Cutscene(Level level, bool ignoreTimeScale, GameObject enabled, GameObject disabled)
    {
        GameObject camera = new GameObject("CutsceneCamera");
        camera.AddComponent<Camera>();
        EndCutscene cutscene = camera.AddComponent<EndCutscene>();
        cutscene.ignoreTimeScale = ignoreTimeScale;
        cutscene.cutsceneTime = 2;
        cutscene.timeScaleAtStart = ignoreTimeScale ? 0 : 0.5f;
        cutscene.setTimeScale = 1;
        cutscene.DisableBeforeCutscene = new[] { level.ui.InGameUI };
        cutscene.EnableAfterCutscene = new[] { enabled };
        cutscene.DisableAfterCutscene = new[] { disabled };
        Engine.Step(0.02f);
        return cutscene;
    }

    /// <summary>
    /// At time scale 0.5, the 2 cutscene seconds take 4 real seconds, so 3.9 is just before the
    /// end. When the cutscene ignores time scale they take 2, so 1.9 is. In both cases 0.2 more
    /// ends it.
    /// </summary>
    [Theory]
    [InlineData(false, 3.9f)]
    [InlineData(true, 1.9f)]
    public void ACutsceneEndsAfterItsTimeAndGivesThePlayerBack(bool ignoreTimeScale, float justBefore)
    {
        Level level = Started();
        GameObject shown = new GameObject("Shown");
        shown.SetActive(false);
        GameObject hidden = new GameObject("Hidden");
        EndCutscene cutscene = Cutscene(level, ignoreTimeScale, shown, hidden);
        vTopDownController player = level.player.GetComponent<vTopDownController>();
        // During the cutscene the player has no stick input and the in-game UI is hidden.
        Assert.False(player.receiveLeftStickInput);
        Assert.False(level.ui.InGameUI.activeSelf);

        Level.Run(justBefore);
        Assert.False(shown.activeSelf);
        Level.Run(0.2f);
        // At the end the two objects swap, time runs at 1, input returns and the cutscene's own
        // object deactivates.
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(player.receiveLeftStickInput);
        Assert.False(cutscene.gameObject.activeSelf);
    }

    [Fact]
    public void ClickingSkipsTheCutsceneOnce()
    {
        Level level = Started();
        GameObject shown = new GameObject("Shown");
        shown.SetActive(false);
        EndCutscene cutscene = Cutscene(level, false, shown, new GameObject("Hidden"));
        Object.Destroy(cutscene.GetComponent<Camera>());

        // A click ends the cutscene at once with the same end effects. Turning shown off again and
        // running 5 more seconds checks that the timed end does not fire a second time.
        cutscene.Clicked();
        Assert.True(shown.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(level.player.GetComponent<vTopDownController>().receiveLeftStickInput);
        shown.SetActive(false);
        Level.Run(5);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void TheLoadingScreenOpensTheMenuAfterAnInterstitialAndThePauseShowsOneToo()
    {
        // With the flag cleared and time frozen, the menu still appears between 13.4 and 13.6
        // seconds, so the loading screen counts unscaled time. Afterward the flag is back to true
        // and no TimerHandler object remains.
        MelrovikAds.canCallAdFail = false;
        Time.timeScale = 0;
        GameObject menu = new GameObject("MainMenu");
        menu.SetActive(false);
        GameObject screen = new GameObject("LoadingScreen");
        screen.AddComponent<loading>().Mainmenu = menu;
        Level.Run(13.4f);
        Assert.False(menu.activeSelf);
        Level.Run(0.2f);
        Assert.True(menu.activeSelf);
        Assert.False(screen.activeSelf);
        Assert.True(MelrovikAds.canCallAdFail);
        Assert.Null(GameObject.Find("TimerHandler"));

        // After a pause the test waits up to 5 wall-clock seconds for TimerHandler's static ad
        // timer to stop. It polls every 50 ms with Thread.Sleep rather than Level.Run.
        Started().ui.PauseGame();
        Stopwatch clock = Stopwatch.StartNew();
        while (TimerHandler.adTimer.Enabled && clock.Elapsed.TotalSeconds < 5)
        {
            Thread.Sleep(50);
        }
        Assert.False(TimerHandler.adTimer.Enabled);
    }
}

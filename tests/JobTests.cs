/*
 * Plays the game through the same text commands a player would type, calling Program.Run on the
 * scenes that Scenes builds, and checks scene names, found objects, texts, preferences and printed
 * output. Console output goes into a StringWriter so the tests can search what scripts printed.
 * Preferences, cash and engine state are static and outlive a test, so the constructor clears the
 * ones the tests read and Open reboots the engine before each scene. Whether an object is found
 * stands for whether it is active, since GameObject.Find sees only objects active in the
 * hierarchy.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, then the rules the jobs rest on, each run through the scenes
/// that example/ builds and the player's typed commands, as the program joins them.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed, including Debug.Log and print, which write to the console.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        // PlayerPrefs and GameConstants are static, so values left by an earlier test would
        // otherwise leak into this one.
        PlayerPrefs.DeleteAll();
        GameConstants.totalCash = 0;
    }

    /// <summary>
    /// Boot runs scene 0, Splash; for another index the load is requested and one frame makes it
    /// happen, running the new scene's Awake and Start.
    /// </summary>
    static void Open(int scene, string levelScreen = "LevelSelection")
    {
        Scenes.Boot(levelScreen);
        if (scene == 0)
            return;
        Application.LoadLevel(scene);
        Engine.Step(Program.Frame);
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Shown asks whether the Image is enabled, which differs from whether its object is active.
    /// </summary>
    static bool Shown(string image)
    {
        return Find(image).GetComponent<Image>().enabled;
    }

    static string Scene { get { return Application.loadedLevelName; } }

    [Fact]
    public void SplashLoadsTheMainMenuAfterTwoAndAHalfSeconds()
    {
        Open(0);
        // 2.4 s rounds to 77 frames and 0.1 s to 3, so the load lands within those three frames,
        // by frame 80, which is exactly 2.5 s since steps of 1/32 add up without rounding error.
        Do("wait 2.4");
        Assert.Equal("Splash", Scene);
        Do("wait 0.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuButtons()
    {
        Open(1);
        Do("click Rate", "click MoreApps", "click Sound");
        Assert.Contains("Unity Ads initialised with game id YOUR_UNITY_ADS_GAME_ID", log.ToString());
        Assert.Contains("Open URL market://details?id=com.samplepublisher.sniper.war.wall.escape", log.ToString());
        Assert.Contains("Open URL market://search?q=pub:Sample Publisher", log.ToString());
        Assert.Contains(Environment.NewLine + "False" + Environment.NewLine, log.ToString());
        Do("click Play");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void PressingEscapeOpensTheExitDialog()
    {
        Open(1);
        Do("key Escape");
        Assert.NotNull(Find("ExitDialog"));
        Assert.Contains("Interstitial is not ready yet", log.ToString());
        Do("click No");
        Assert.Null(Find("ExitDialog"));
        // Escape counts as pressed again because click No stepped a frame with no keys held.
        Do("key Escape", "click Yes");
        Assert.Null(Find("ExitDialog"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelGridStartsTheChosenLevel()
    {
        Open(2, "LevelManager");
        // With preferences cleared, the test expects the screen to store one unlocked level.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Null(Find("Lock1"));
        Assert.NotNull(Find("Lock2"));
        Do("click Level1");
        Assert.NotNull(Find("Loading"));
        // Clicking Level1 stores level 0: stored levels count from zero.
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Do("wait 1");
        Assert.Equal("GamePlay", Scene);
        Assert.StartsWith("Hello Sniper", TextOf("Objective"));
    }

    [Fact]
    public void LevelCarouselStepsThroughTheLevels()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 1);
        Open(2);
        Assert.Null(Find("Previous"));
        // From level 1, nine steps reach level 10, where Forward disappears and the lock shows.
        Do(Enumerable.Repeat("click Forward", 9).ToArray());
        Assert.Null(Find("Forward"));
        Assert.NotNull(Find("LevelImage10"));
        Assert.NotNull(Find("Lock"));
        Do(Enumerable.Repeat("click Previous", 8).ToArray());
        Assert.Null(Find("LevelImage10"));
        Assert.NotNull(Find("LevelNumber2"));
        Assert.Null(Find("Lock"));
        Do("click Select");
        // Level 2 is stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.NotNull(Find("Loading"));
        Do("wait 2");
        Assert.Equal("GamePlay", Scene);
        Assert.StartsWith("Hey Assasin", TextOf("Objective"));
    }

    [Fact]
    public void LevelButtonsStartAnOpenLevel()
    {
        Open(2, "LevelSelectionScript");
        Assert.Null(Find("Lock1"));
        Assert.NotNull(Find("Lock2"));
        Do("click Select");
        Assert.True(Find("buttonclick").GetComponent<AudioSource>().isPlaying);
        Do("click Level1");
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.True(Shown("Loading"));
        Assert.Contains("Interstitial is not ready yet", log.ToString());
        Do("wait 2");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void LevelStartsPausedOnItsObjective()
    {
        // Level 1 is the second level, so Level2 is active and its target of 2 shows as 0 / 2.
        PlayerPrefs.SetInt("Level", 1);
        GameConstants.totalCash = 500;
        Open(3);
        Transform level = Find("Level2").transform;
        for (int i = 0; i < level.childCount; i++)
            Assert.True(level.GetChild(i).gameObject.activeSelf);
        Assert.Null(Find("Level1"));
        Assert.StartsWith("Hey Assasin", TextOf("Objective"));
        Assert.Equal("0 / 2", TextOf("Kills"));
        Assert.Equal("500", TextOf("Cash"));
        // The objective dialog holds the game at time scale 0 until OK.
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("ShootingControls"));
        Do("click OK");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Find("ShootingControls"));
        Assert.Null(Find("ObjectiveDialog"));
    }

    [Fact]
    public void ShotsLowerHitPointsAndKillOnce()
    {
        PlayerPrefs.SetInt("Level", 1);
        Open(3);
        GameObject enemy = Find("Enemy");
        GeneralCharacterDamage damage = enemy.GetComponent<GeneralCharacterDamage>();
        // 40 is parsed as a float and passed through SendMessage: 100 - 40 = 60. The two later
        // shots of 100 leave 0, and the kill text rises only once, to 1 / 2.
        Do("click OK", "send Enemy ApplyDamage 40");
        Assert.Equal(60f, damage.hitPoints);
        Assert.Equal("Hit", enemy.GetComponent<Animation>().playing);
        Do("send Enemy ApplyDamage 100", "send Enemy ApplyDamage 100");
        Assert.Equal(0f, damage.hitPoints);
        Assert.False(enemy.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Death", enemy.GetComponent<Animation>().playing);
        Assert.Equal("1 / 2", TextOf("Kills"));
        GameObject prisoner = Find("Prisoner1");
        Do("send Prisoner1 ApplyDamage 100");
        Assert.Equal(AnimalAIUpdated.AnimalAnimationState.None, prisoner.GetComponent<AnimalAIUpdated>().animalAnimationState);
        Assert.Equal("Death", prisoner.GetComponent<Animation>().playing);
        Assert.Equal("2 / 2", TextOf("Kills"));
    }

    [Fact]
    public void ReachingTheTargetCompletesTheLevel()
    {
        // With Level unset, level 0 is played, whose target of 1 is met by one kill.
        Open(3);
        Do("click OK", "send Prisoner1 ApplyDamage 100");
        Assert.Equal(1000, GameConstants.cashachieved);
        Assert.True(Shown("LevelComplete"));
        // The send's frame and 29 more pass without the PleaseWait plate, and it appears within
        // the next three; the interstitial is tried during the next 48 frames and GameOver loads
        // within 32 more.
        Do("wait 0.9");
        Assert.Null(Find("PleaseWait"));
        Do("wait 0.1");
        Assert.NotNull(Find("PleaseWait"));
        Assert.DoesNotContain("Interstitial", log.ToString());
        Do("wait 1.5");
        Assert.Contains("Interstitial is not ready yet", log.ToString());
        Do("wait 1");
        Assert.Equal("GameOver", Scene);
        Assert.NotNull(Find("LevelCompleteImage"));
    }

    [Fact]
    public void EscapesFailTheLevelAtTheLimit()
    {
        Open(3);
        // Level 0 has an escape limit of 2: the first escape only removes Prisoner1, the second
        // shows the fail plate, and 3.5 s, 112 frames, later GameOver loads.
        Do("click OK", "touch Prisoner1 MissedPoint");
        Assert.Null(Find("Prisoner1"));
        Assert.False(Shown("LevelFail"));
        Do("touch Prisoner2 MissedPoint");
        Assert.True(Shown("LevelFail"));
        Do("wait 3.5");
        Assert.Equal("GameOver", Scene);
        Assert.NotNull(Find("GameOverImage"));
        Assert.Null(Find("LevelCompleteImage"));
        Assert.Null(Find("Next"));
    }

    [Fact]
    public void TimerEndsTheLevelAsTimeUp()
    {
        Open(3);
        Do("click OK");
        // The clock text has no zero padding; 58 s, 1856 frames, later it reads 0:1, and the next
        // second ends the level as time up.
        Assert.Equal("0:59", TextOf("Time"));
        Do("wait 58");
        Assert.Equal("0:1", TextOf("Time"));
        Assert.False(Shown("LevelFail"));
        Do("wait 1");
        Assert.True(Shown("LevelFail"));
        Do("wait 3.5");
        Assert.Equal("GameOver", Scene);
        Assert.NotNull(Find("TimeUpImage"));
        Assert.Null(Find("GameOverImage"));
    }

    [Fact]
    public void PauseMenu()
    {
        Open(3);
        Do("click OK", "click Pause");
        Assert.Contains("Interstitial is not ready yet", log.ToString());
        // Pausing sets the time scale to 0, so later frames add no scaled time until Resume.
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PauseDialog"));
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PauseDialog"));
        Do("click Pause", "click Restart");
        Assert.Equal("GamePlay", Scene);
        Assert.NotNull(Find("ObjectiveDialog"));
        Do("click OK", "click Pause", "click Menu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void PrisonersWanderBetweenWaypointsAndDie()
    {
        Open(3);
        Do("click OK");
        GameObject prisoner = Find("Prisoner1");
        AnimalAIUpdated ai = prisoner.GetComponent<AnimalAIUpdated>();
        NavMeshAgent agent = prisoner.GetComponent<NavMeshAgent>();
        Animation animation = prisoner.GetComponent<Animation>();
        Assert.Contains(ai.t, ai.animalTargetForNevMesh);
        Assert.Equal(ai.t.position, agent.destination);
        Assert.Equal("Walk", animation.playing);
        Assert.Equal("Running", Find("Prisoner2").GetComponent<Animation>().playing);
        // With t cleared and the prisoner away from its destination, no new waypoint is chosen;
        // once it stands on the destination, remainingDistance is 0 and the test expects a new t,
        // while in the Idle state the same arrival leaves t null.
        ai.t = null;
        Do("wait 0.1");
        Assert.Null(ai.t);
        prisoner.transform.position = agent.destination;
        Do("wait 0.1");
        Assert.NotNull(ai.t);
        ai.animalAnimationState = AnimalAIUpdated.AnimalAnimationState.Idle;
        ai.t = null;
        prisoner.transform.position = agent.destination;
        Do("wait 0.1");
        Assert.Null(ai.t);
        // Called directly, so no frame runs; in level 0 a single death already shows 1 / 1.
        ai.DeathOrAlive(false);
        Assert.Equal("Hit", animation.playing);
        ai.DeathOrAlive(true);
        Assert.False(prisoner.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Death", animation.playing);
        Assert.Equal("1 / 1", TextOf("Kills"));
    }

    [Fact]
    public void AnimalPlaysItsClipsDiesAndEscapes()
    {
        Open(3);
        Do("click OK");
        GameObject animal = Find("Animal");
        AnimalAI ai = animal.GetComponent<AnimalAI>();
        Animation animation = animal.GetComponent<Animation>();
        // Which clip plays depends on whether the animal got a target.
        Assert.Equal(ai.target_set_for_animal == AnimalAI.TargetSetForAnimal.True ? "Walk" : "Idle", animation.playing);
        ai.DeathOrAlive(false);
        Assert.Equal(new[] { "Hit" }, animation.queued);
        ai.DeathOrAlive(true);
        Assert.Equal("Death", animation.playing);
        Assert.Equal("1 / 1", TextOf("Kills"));
        // 1.9 s is 61 frames and 0.1 s is 3, so the animal is removed exactly at 64 frames, two
        // seconds after its death.
        Do("wait 1.9");
        Assert.Equal("Death", animation.playing);
        Assert.NotNull(Find("Animal"));
        Do("wait 0.1");
        Assert.Null(Find("Animal"));

        Open(3);
        Do("click OK", "touch Animal MissedPoint");
        Assert.Null(Find("Animal"));
        Assert.Contains("Game End", log.ToString());
    }

    [Fact]
    public void ResultScreenAddsUpAndUnlocksTheNextLevel()
    {
        // An earlier level-0 win with 2 head shots: the expected total is 500 + 1000 + 2 * 100 =
        // 1700, and that total carries into GamePlay's cash text.
        PlayerPrefs.SetString("GameOver", "LevelComplete");
        GameConstants.totalCash = 500;
        GameConstants.cashachieved = 1000;
        GameConstants.head_shot = 2;
        Open(4);
        Assert.NotNull(Find("LevelCompleteImage"));
        Assert.Null(Find("GameOverImage"));
        Assert.Null(Find("TimeUpImage"));
        Assert.Equal("1000", TextOf("Cash"));
        Assert.Equal("2*100=200", TextOf("HeadShot"));
        Assert.Equal("500+1000+200=1700", TextOf("Total"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Do("click Rate");
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.example.sniper", log.ToString());
        Do("click Next");
        Assert.Equal("GamePlay", Scene);
        Assert.StartsWith("Hey Assasin", TextOf("Objective"));
        Assert.Equal("1700", TextOf("Cash"));
    }

    [Fact]
    public void RestartReplaysTheLevelThatTimedOut()
    {
        PlayerPrefs.SetString("GameOver", "TimeUp");
        Open(4);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Do("click Restart");
        Assert.Equal("GamePlay", Scene);
        Assert.StartsWith("Hello Sniper", TextOf("Objective"));
    }

    [Fact]
    public void EffectHidesTwoSecondsOfScaledTimeAfterItStarts()
    {
        Open(3);
        // Before OK the time scale is 0, so three seconds of frames add no scaled time and the
        // effect stays; after OK, the click's frame plus 61 more keep it under two seconds, and
        // three more pass two seconds.
        Do("wait 3");
        Assert.NotNull(Find("Effect"));
        Do("click OK", "wait 1.9");
        Assert.NotNull(Find("Effect"));
        Do("wait 0.1");
        Assert.Null(Find("Effect"));
    }

    [Fact]
    public void EnemyStartsAtFullHealth()
    {
        Open(3);
        EnemyScript enemy = Find("Enemy").GetComponent<EnemyScript>();
        Assert.Equal(enemy.maxHP, enemy.HP);
    }

    [Fact]
    public void LockedLevelsOpenTheLockedDialogInEveryLevelScreen()
    {
        Open(2, "LevelManager");
        // Only level 1 is unlocked, so Level2 opens the dialog and no loading object appears.
        Do("click Level2");
        Assert.NotNull(Find("LockedDialog"));
        Assert.Null(Find("Loading"));
        Do("click OK");
        Assert.Null(Find("LockedDialog"));

        Open(2);
        // Two Forward clicks reach level 3; Select on a locked level opens the dialog, and the
        // test expects Previous to leave level 3 shown until OK.
        Do("click Forward", "click Forward", "click Select", "click Previous");
        Assert.NotNull(Find("LockedDialog"));
        Assert.NotNull(Find("LevelImage3"));
        Do("click OK", "click Previous");
        Assert.NotNull(Find("LevelImage2"));

        Open(2, "LevelSelectionScript");
        // The test expects this line to be printed, the Loading image to stay disabled and the
        // scene to stay after two seconds.
        Do("click Level2", "wait 2");
        Assert.Contains("Level unlocked", log.ToString());
        Assert.False(Shown("Loading"));
        Assert.Equal("LevelSelection", Scene);
    }

    [Theory]
    [InlineData(2, "LevelManager", "Back", "MainMenu")]
    [InlineData(2, "LevelSelection", "Back", "MainMenu")]
    [InlineData(2, "LevelSelectionScript", "Back", "MainMenu")]
    [InlineData(4, "LevelSelection", "Home", "MainMenu")]
    public void SceneButtonsLoadTheirScene(int scene, string levelScreen, string button, string loaded)
    {
        // Each row opens a scene and expects the named button to load MainMenu.
        Open(scene, levelScreen);
        Do("click " + button);
        Assert.Equal(loaded, Scene);
    }

    [Theory]
    [InlineData("LevelComplete", 0, 3, 3, true)]
    [InlineData("GameOver", 2, 3, 3, false)]
    [InlineData("LevelComplete", 9, 10, 11, false)]
    public void OnlyCompletingTheHighestUnlockedLevelUnlocksAnother(string outcome, int level, int unlocked, int unlockedAfter, bool next)
    {
        // Rows: winning level 0 with 3 unlocked keeps 3 and shows Next; losing level 2 keeps 3 and
        // hides Next; winning level 9 with 10 unlocked raises it to 11 and hides Next.
        PlayerPrefs.SetString("GameOver", outcome);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        Open(4);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(next, Find("Next") != null);
    }
}

/*
 * Builds the game's five scenes in code and registers them with the engine in build order, where
 * the index is what Application.LoadLevel and the tests' scene numbers mean. Each builder runs
 * during a scene load, after the engine has cleared its object list; every GameObject joins that
 * list when constructed, so creation order decides which object GameObject.Find returns when names
 * repeat. Scripts get their fields filled and each handler gets a Button whose onClick calls it.
 * Objects built inactive, and everything under them, stay invisible to Find and get no Awake,
 * Start or Update until activated.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the build list in code, as its scene file would hold it: the scripts with
/// their public fields filled, the objects their Find calls look for, and a Button for every
/// handler, wired as the inspector would. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One array shared by every prisoner and the animal; the tests expect clips by these names,
    /// such as Walk, Running, Hit and Death.
    /// </summary>
    static readonly string[] Clips = { "Idle", "Walk", "Running", "Hit", "Death" };

    // Scene 2 holds LevelSelection, or the level screen that levelScreen names.
    public static void Boot(string levelScreen)
    {
        Action levels = LevelSelectionScene;
        if (levelScreen == "LevelManager")
            levels = LevelManagerScene;
        else if (levelScreen == "LevelSelectionScript")
            levels = LevelSelectionScriptScene;
        // Tuple order is the build index: 0 Splash, 1 MainMenu, 2 the level screen, 3 GamePlay, 4
        // GameOver.
        Engine.Boot(("Splash", Splash), ("MainMenu", MainMenu), ("LevelSelection", levels), ("GamePlay", GamePlay), ("GameOver", GameOverScene));
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        // The parent is set first, so an inactive parent hides this object from Find even while
        // its own flag is true.
        if (parent)
            o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Button Button(string name, UnityAction onClick, GameObject parent = null)
    {
        Button button = Make<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    // Ten level buttons, each with its lock overlay as child 0.
    static void LevelButtons(GameObject parent, Func<int, UnityAction> onClick)
    {
        // The index passed to onClick is zero-based while names are one-based: i = 0 builds Level1
        // with Lock1. The lock is the button's only child, so it is child 0.
        for (int i = 0; i < 10; i++)
            Make("Lock" + (i + 1), Button("Level" + (i + 1), onClick(i), parent).gameObject);
    }

    static void Splash()
    {
        Make<AdLoadingScreen>("AdLoadingScreen");
    }

    static void MainMenu()
    {
        // ExitDialog is built inactive, so its Yes and No buttons cannot be found or clicked until
        // the dialog is shown.
        MainMenuScript menu = Make<MainMenuScript>("MainMenu");
        Button("Play", menu.OnPlayButtonClick);
        Button("Rate", menu.OnRateButtonClick);
        Button("MoreApps", menu.OnMoreAppsButtonClick);
        menu.soundbutton = Button("Sound", menu.OnSoundButtonClick);
        menu.exitDialog = Make("ExitDialog", null, false);
        Button("Yes", menu.OnYesButtonClick, menu.exitDialog);
        Button("No", menu.OnNoButtonClick, menu.exitDialog);
        Make<GoogleMobileAdsDemoScript>("Ads");
    }

    static void LevelSelectionScene()
    {
        LevelSelection selection = Make<LevelSelection>("LevelSelection");
        // Both arrays are indexed by level from zero; all twenty images start active.
        selection.levelImages = new Image[10];
        selection.levelnumbers = new Image[10];
        for (int i = 0; i < 10; i++)
        {
            selection.levelImages[i] = Make<Image>("LevelImage" + (i + 1));
            selection.levelnumbers[i] = Make<Image>("LevelNumber" + (i + 1));
        }
        selection.forwardButton = Button("Forward", selection.OnPressingForwardButton);
        selection.previousbutton = Button("Previous", selection.OnPressingPreviousButton);
        selection.selectbutton = Button("Select", selection.OnNextBackButton);
        selection.backButton = Button("Back", selection.OnPressingBackButton);
        selection.loading = Make("Loading");
        selection.lockedImage = Make("Lock");
        // Inactive at build, which keeps its OK button out of reach until the dialog opens.
        selection.lockedDialog = Make("LockedDialog", null, false);
        Button("OK", selection.OnOkButtonPressed, selection.lockedDialog);
    }

    static void LevelManagerScene()
    {
        LevelManager manager = Make<LevelManager>("LevelManager");
        GameObject buttons = Make("Buttons");
        buttons.tag = "Buttons";
        LevelButtons(buttons, i => () =>
        {
            manager.SetLevel(i + 1);
            manager.LoadLevel();
        });
        Button("Back", manager.GoBack);
        manager.lockedDialog = Make("LockedDialog");
        Button("OK", manager.OnOkButtonClick, manager.lockedDialog);
        manager.loadingSprite = Make("Loading");
    }

    static void LevelSelectionScriptScene()
    {
        LevelSelectionScript script = Make<LevelSelectionScript>("LevelSelectionScript");
        LevelButtons(Make("Levels"), i => () => script.LevelButtonClicked(i));
        Make<AudioSource>("buttonclick");
        // The loading image exists but is disabled, so the tests read it through Image.enabled
        // rather than Find.
        Make<Image>("Loading").enabled = false;
        Button("Select", script.SelectButtonClicked);
        Button("Back", script.BackButtonClicked);
        Make<GoogleMobileAdsDemoScript>("Ads");
    }

    static void GamePlay()
    {
        // The GamePlay manager sits on an object named LevelManager. Both arrays are indexed by
        // the zero-based stored level: level 0 has target 1 and limit 2, level 1 has target 2 and
        // limit 2, matching the "0 / 2" kill text the tests expect for level 1.
        GameManager manager = Make<GameManager>("LevelManager");
        manager.targetLevelCount = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        manager.missedfromSHoot = new int[] { 2, 2, 2, 3, 3, 3, 4, 4, 4, 5 };
        manager.levels = Make("Levels");
        // Each level's children are its objectives, inactive until GameManager starts the level.
        for (int level = 0; level < 10; level++)
        {
            GameObject levelObject = Make("Level" + (level + 1), manager.levels, false);
            Transform[] waypoints = new Transform[3];
            for (int i = 0; i < waypoints.Length; i++)
            {
                waypoints[i] = Make("Waypoint" + (i + 1), levelObject, false).transform;
                // Waypoints lie at (0,0,0), (10,0,10) and (20,0,0): x is 10 * i and z alternates 0
                // and 10 through i % 2.
                waypoints[i].position = new Vector3(10 * i, 0, 10 * (i % 2));
            }
            GameObject missedPoint = Make("MissedPoint", levelObject, false);
            // The tag and the Collider let the touch command hand this object's collider to a
            // prisoner or the animal.
            missedPoint.tag = "missedPoint";
            missedPoint.AddComponent<Collider>();
            // One prisoner more than the target, walking and running by turns.
            for (int i = 0; i <= manager.targetLevelCount[level]; i++)
            {
                GameObject prisoner = Make("Prisoner" + (i + 1), levelObject, false);
                prisoner.transform.position = new Vector3(5 * i, 0, 30);
                prisoner.AddComponent<Animation>();
                prisoner.AddComponent<NavMeshAgent>();
                AnimalAIUpdated ai = prisoner.AddComponent<AnimalAIUpdated>();
                ai.animations_name = Clips;
                ai.animalTargetForNevMesh = waypoints;
                // Even i walks and odd i runs, so Prisoner1 walks and Prisoner2 runs.
                ai.animalAnimationState = i % 2 == 0 ? AnimalAIUpdated.AnimalAnimationState.Walk : AnimalAIUpdated.AnimalAnimationState.Run;
                prisoner.AddComponent<GeneralCharacterDamage>().hitPoints = 100;
                // The Marker is the prisoner's only child, so child 0; tests expect it deactivated
                // on death.
                Make("Marker", prisoner);
            }
        }
        // The animal exists only under Level1, so it can be active only while that level object is
        // active.
        GameObject animal = Make("Animal", manager.levels.transform.GetChild(0).gameObject, false);
        animal.AddComponent<Animation>();
        AnimalAI animalAI = animal.AddComponent<AnimalAI>();
        animalAI.animations_name = Clips;
        animalAI.animalAnimationState = AnimalAI.AnimalAnimationState.Walk;

        GameObject enemy = Make("Enemy");
        enemy.AddComponent<EnemyScript>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<GeneralCharacterDamage>().hitPoints = 100;
        Make("Marker", enemy);
        Make<DeActive>("Effect");

        manager.ObjectiveDialog = Make("ObjectiveDialog");
        manager.objectiveDialogText = Make<Text>("Objective", manager.ObjectiveDialog);
        Button("OK", manager.ObjectiveOkButton, manager.ObjectiveDialog);
        manager.textforkillAnimal = Make<Text>("Kills");
        manager.cashtext = Make<Text>("Cash");
        manager.levelfail = Make<Image>("LevelFail");
        manager.levelfail.enabled = false;
        manager.levelComplete = Make<Image>("LevelComplete");
        manager.levelComplete.enabled = false;
        manager.pleaseWait = Make<Image>("PleaseWait");
        manager.shootingControls = Make("ShootingControls");
        Button("Pause", manager.OnPauseButtonPressed, manager.shootingControls);
        manager.pauseDialog = Make("PauseDialog", null, false);
        Button("Resume", manager.OnResumeButtonPressed, manager.pauseDialog);
        Button("Restart", manager.OnRestarButtonPressed, manager.pauseDialog);
        Button("Menu", manager.OnMainButtonPressed, manager.pauseDialog);
        LevelTime timer = Make<LevelTime>("LevelTime");
        // The timer's field holds the GameObject of its child Text, not the Text itself.
        timer.text = Make<Text>("Time", timer.gameObject).gameObject;
        Make<GoogleMobileAdsDemoScript>("Ads");
    }

    static void GameOverScene()
    {
        // All three result images start active; the tests expect only the one matching the stored
        // outcome to remain findable.
        GameOver result = Make<GameOver>("GameOver");
        result.levelCompletesprite = Make("LevelCompleteImage");
        result.gameoversprite = Make("GameOverImage");
        result.timeupsprite = Make("TimeUpImage");
        result.nextbutton = Button("Next", result.OnNextButtonClicked).gameObject;
        result.loadingSprite = Make("Loading");
        result.cashtext = Make<Text>("Cash");
        result.headShot = Make<Text>("HeadShot");
        result.totalCash = Make<Text>("Total");
        Button("Restart", result.OnRestartButtonClicked);
        Button("Home", result.OnHomeButtonClicked);
        Button("Rate", result.OnRateButtonCliked);
    }
}

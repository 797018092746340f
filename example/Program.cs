// The example plays Unity's part: it builds one level as its scene would hold it, then runs the frames.
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level
{
    public GameManager gameManager;
    public UIController ui;
    public GameObject player;
    /// <summary>
    /// Filled by Build in creation order, Task1 then Task2, and Main triggers them in that order.
    /// </summary>
    public TaskScript[] tasks;

    /// <summary>
    /// The objects of a level whose two tasks complete it, with the fields that the scene file would set.
    /// </summary>
    public static Level Build()
    {
        Level level = new Level();
        // On an active object, AddComponent runs Awake and OnEnable at once through Engine.Wake,
        // so objects wake in the order they are built here, while every Start waits for the first
        // Engine.Step.
        new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        new GameObject("UnityAds").AddComponent<UnityAds>();

        GameObject canvas = new GameObject("UI");
        canvas.AddComponent<AudioSource>();
        level.ui = canvas.AddComponent<UIController>();
        // UIController's Awake and OnEnable have already run by this point, so they see these
        // fields unset; only its Start, run in the first frame, sees them filled.
        level.ui.buttonPress = new AudioClip { name = "buttonPress" };
        level.ui.InGameUI = Panel("InGameUI", true);
        level.ui.LevelCompletePanel = Panel("LevelCompletePanel", false);
        level.ui.LevelFailedPanel = Panel("LevelFailedPanel", false);
        level.ui.PausePanel = Panel("PausePanel", false);
        level.ui.Tutorial_Intro_Panel = Panel("Tutorial_Intro_Panel", false);
        // Added while the panel is inactive, so EasyTween is not woken until something activates
        // the panel.
        level.ui.Tutorial_Intro_Panel.AddComponent<EasyTween>();
        level.ui.FadePanel = Panel("FadePanel", true);
        level.ui.FadePanel.AddComponent<EasyTween>();
        level.ui.loading = Panel("Loading", false);
        level.ui.cash_text_UI = Panel("CashText", true);
        level.ui.cash_text_UI.AddComponent<Text>();
        level.ui.people_text_UI = Panel("PeopleText", true);
        level.ui.people_text_UI.AddComponent<Text>();

        level.player = new GameObject("Player");
        level.player.tag = "Player";
        // CapsuleCollider derives from Collider, so Main's GetComponent<Collider>() returns this
        // one.
        level.player.AddComponent<CapsuleCollider>();
        level.player.AddComponent<vTopDownController>();
        // Play sets the state at once, so GetCurrentAnimatorStateInfo reports Free Movement from
        // the first frame.
        level.player.AddComponent<Animator>().Play("Free Movement");
        level.player.AddComponent<AudioSource>();
        GameObject zone = new GameObject("SpecialAttackZone");
        // Parented to the player, so destroying the player also destroys the zone, because
        // Engine.Destroy recurses into children.
        zone.transform.parent = level.player.transform;
        SpecialAttackZoneScript saz = zone.AddComponent<SpecialAttackZoneScript>();
        saz.targetTags = new List<string> { "Enemy" };
        saz.specialAttackButton = new GameObject("SpecialAttackButton").AddComponent<Button>();
        saz.specialAttackButton.interactable = false;
        level.player.AddComponent<PlayerScript>().saz = saz;

        level.gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        level.gameManager.player = level.player;
        level.gameManager.uicontroller = level.ui;
        level.gameManager.levelCompleteWhen = GameManager.LevelCompleteWhen.TasksCompleted;
        level.gameManager.levelTasks = 2;

        level.tasks = new TaskScript[2];
        for (int i = 0; i < level.tasks.Length; i++)
        {
            GameObject task = new GameObject("Task" + (i + 1));
            task.AddComponent<Collider>();
            // The tasks sit 10 units apart along z: Task1 at (0,0,10) and Task2 at (0,0,20).
            task.transform.position = new Vector3(0, 0, 10 * (i + 1));
            level.tasks[i] = task.AddComponent<TaskScript>();
            level.tasks[i].pickupAudio = new AudioClip { name = "pickup" };
            level.tasks[i].enableObjects = new GameObject[0];
            level.tasks[i].disableObjects = new GameObject[0];
        }
        return level;
    }

    /// <summary>
    /// Behaviours added to an object created inactive are woken only once it is activated.
    /// </summary>
    static GameObject Panel(string name, bool active)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>
    /// Runs frames of 0.02 s for the given seconds of real time.
    /// </summary>
    public static void Run(float seconds)
    {
        // Rounds instead of truncating, because the float quotient can fall just short of a whole
        // number; Run(0.1f) gives 5 frames, Run(3.1f) gives 155, and anything under 0.01 s gives
        // none.
        for (int i = (int)System.Math.Round(seconds / 0.02f); i > 0; i--)
        {
            Engine.Step(0.02f);
        }
    }

    public static void Main()
    {
        // Runs before Build, so the destroy pass finds nothing yet and loadedLevel becomes 1.
        SceneManager.LoadScene(1);
        Level level = Build();
        Run(0.1f);
        level.ui.ResumeGame();
        foreach (TaskScript task in level.tasks)
        {
            // Calls OnTriggerEnter, with the player's capsule, on every component of the task that
            // has it; Run(0.5f) then gives 25 frames before the next task.
            task.gameObject.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
            Run(0.5f);
        }
        Run(1);
        // A Text whose text was never set adds nothing here, because C# concatenates null as
        // empty.
        Debug.Log("Tasks " + level.ui.cash_text_UI.GetComponent<Text>().text + ", enemies " + level.ui.people_text_UI.GetComponent<Text>().text);
        Debug.Log("Level complete panel shown: " + level.ui.LevelCompletePanel.activeSelf + ", failed panel shown: " + level.ui.LevelFailedPanel.activeSelf);
        // GetInt gives 0 when the key was never set.
        Debug.Log("LevelsUnlocked " + PlayerPrefs.GetInt("LevelsUnlocked"));
        level.ui.LoadNextLevel();
        Run(3.1f);
        Debug.Log("Level loaded: " + Application.loadedLevelName);
    }
}

/*
 * Tracks level progress and decides when the level ends. Other scripts call EnemyKilled and
 * TaskCompleted, each of which raises a counter, refreshes its "done / total" label and runs
 * CheckObjectives, which starts LevelComplete once the counters reach the targets for the chosen
 * mode. LevelComplete and LevelFailed share the ended flag, so whichever finishes first stops the
 * player and shows its panel, and the other then does nothing. The manager also holds the guide
 * arrows that waypoints advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public GameObject player;
    public UIController uicontroller;

    public int levelEnemies;
    public int enemiesDefeated;
    public float levelTasks;
    public float tasksCompleted;

    public LevelCompleteWhen levelCompleteWhen = LevelCompleteWhen.None;
    public enum LevelCompleteWhen
    {
        EnemiesKilled,
        TasksCompleted,
        Both,
        /// <summary>
        /// With None, CheckObjectives never ends the level, and only CallLevelComplete can.
        /// </summary>
        None
    }

    public LookAt arrow;
    public LookAt2D arrow2D;

    [HideInInspector]
    public bool ended;

    public GoogleAnalyticsV4 ga;

    private void Start()
    {

        // Frees assets and memory left over from the previous scene before the level starts.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        uicontroller.people_text_UI.GetComponent<Text>().text = enemiesDefeated + " / " + levelEnemies;
        uicontroller.cash_text_UI.GetComponent<Text>().text = tasksCompleted + " / " + levelTasks;

        // Expects an object named GAv4 in the scene, and logs the loaded scene's name as the
        // screen.
        ga = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
        ga.LogScreen(Application.loadedLevelName);

    }

    public void Update()
    {
    }

    public void ChangeCam()
    {

    }

    public void TaskCompleted()
    {

        tasksCompleted++;
        uicontroller.cash_text_UI.GetComponent<Text>().text = tasksCompleted + " / " + levelTasks;
        CheckObjectives();

    }

    public void EnemyKilled()
    {
        enemiesDefeated++;
        uicontroller.people_text_UI.GetComponent<Text>().text = enemiesDefeated + " / " + levelEnemies;
        CheckObjectives();

    }



    public void CheckObjectives()
    {

        if (levelCompleteWhen == LevelCompleteWhen.EnemiesKilled)
        {

            // Uses exact equality: with levelEnemies 5, the fifth EnemyKilled call starts
            // completion.
            if (enemiesDefeated == levelEnemies)
            {
                // Started by name with a one-second delay, which also lets it be stopped by name.
                StartCoroutine("LevelComplete", 1f);
            }

        }
        else if (levelCompleteWhen == LevelCompleteWhen.TasksCompleted)
        {

            if (tasksCompleted == levelTasks)
            {
                StartCoroutine("LevelComplete", 1f);
            }

        }
        else if (levelCompleteWhen == LevelCompleteWhen.Both)
        {

            if (enemiesDefeated == levelEnemies && tasksCompleted == levelTasks)
            {
                StartCoroutine("LevelComplete", 1f);
            }

        }
    }

    public IEnumerator LevelComplete(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (!ended)
        {
            ended = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.vThirdPersonMotor>().timeScale = 0f;
            Debug.Log("LevelCompleted");
            uicontroller.LevelComplete();
        }
    }

    public IEnumerator LevelFailed(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (!ended)
        {
            ended = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.vThirdPersonMotor>().timeScale = 0f;
            Debug.Log("Level_Failed");
            uicontroller.LevelFailed();
        }
    }

    public void CallLevelComplete(float delay)
    {
        StartCoroutine("LevelComplete", delay);
    }

    public void CallLevelFailed(float delay)
    {
        StartCoroutine("LevelFailed", delay);
    }

    public void UpdateArrows()
    {

        // Unlike waypoints, this only advances arrows that have useArrow set.
        if (arrow && arrow.useArrow)
        {
            arrow.IncrementTarget();
        }

        if (arrow2D && arrow2D.useArrow)
        {
            arrow2D.IncrementTarget();
        }

    }

}

/*
 * Runs a timed cutscene when the object starts. It sets the time scale, hides the
 * DisableBeforeCutscene objects and stops the player's left-stick input. After cutsceneTime
 * seconds, real or scaled, it swaps the after-cutscene objects, applies setTimeScale and restores
 * input. Clicked skips the wait by stopping the coroutine and doing the same ending at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndCutscene : MonoBehaviour
{

    private GameManager gameManager;

    private Coroutine cutsceneCoroutine;

    public bool ignoreTimeScale;

    public GameObject[] DisableBeforeCutscene;

    public GameObject[] EnableAfterCutscene;

    public GameObject[] DisableAfterCutscene;

    public float cutsceneTime;

    public float timeScaleAtStart = 1;
    public float setTimeScale;

    // Use this for initialization
    void Start()
    {
        // Start needs a scene object named GameManager carrying a GameManager component, whose
        // player has a PlayerScript.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        Time.timeScale = timeScaleAtStart;

        foreach (GameObject g in DisableBeforeCutscene)
        {
            g.SetActive(false);
        }

        gameManager.player.GetComponent<PlayerScript>().vtdc.receiveLeftStickInput = false;


        cutsceneCoroutine = StartCoroutine(EndCutsceneCoroutine());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator EndCutsceneCoroutine()
    {
        if (ignoreTimeScale)
        {
            // A realtime wait is needed when timeScaleAtStart is 0, because a scaled wait of any
            // length would then never end.
            yield return new WaitForSecondsRealtime(cutsceneTime);
        }
        else
        {
            yield return new WaitForSeconds(cutsceneTime);
        }

        foreach (GameObject g in EnableAfterCutscene)
        {
            g.SetActive(true);
        }

        foreach (GameObject g in DisableAfterCutscene)
        {
            g.SetActive(false);
        }

        // setTimeScale has no initializer, so if it is left unset in the Inspector, time stays at
        // 0 after the cutscene.
        Time.timeScale = setTimeScale;
        gameManager.player.GetComponent<PlayerScript>().vtdc.receiveLeftStickInput = true;

        // This object is deactivated only when it carries a Camera; deactivating it also stops its
        // coroutines.
        if (GetComponent<Camera>())
        {
            gameObject.SetActive(false);
        }
    }

    public void Clicked()
    {
        // The stop keeps the coroutine from running the ending a second time after the click has
        // done it.
        if (cutsceneCoroutine != null)
        {
            StopCoroutine(cutsceneCoroutine);
        }

        foreach (GameObject g in EnableAfterCutscene)
        {
            g.SetActive(true);
        }

        foreach (GameObject g in DisableAfterCutscene)
        {
            g.SetActive(false);
        }

        Time.timeScale = setTimeScale;
        gameManager.player.GetComponent<PlayerScript>().vtdc.receiveLeftStickInput = true;

        if(GetComponent<Camera>())
        {
            gameObject.SetActive(false);
        }
    }




}

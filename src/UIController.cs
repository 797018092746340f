/*
 * Runs the level's UI. Time starts frozen behind the tutorial intro, and pause and resume swap
 * panels and Time.timeScale. Completing or failing a level shows its panel and asks the "UnityAds"
 * object for a video. Completion also raises the saved unlock count, and the load methods move to
 * the next, same or first scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{

    public GameObject InGameUI;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public GameObject PausePanel;
    public GameObject Tutorial_Intro_Panel;
    public GameObject LevelEnd_Panel;
    public GameObject FadePanel;

    public GameObject cash_text_UI;
    public GameObject people_text_UI;

    public AudioClip buttonPress;

    public GameObject loading;

    /// <summary>
    /// The scene opens with time frozen while the tutorial intro plays; ResumeGame, the intro's Play,
    /// sets timeScale back.
    /// </summary>
    void Start ()
    {
        Time.timeScale = 0;

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Pausing swaps panels and freezes time until ResumeGame.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        InGameUI.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.SetActive(true);
        AlternateAdCall.CallInterstitialAd("Pause");
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        InGameUI.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.SetActive(false);
    }

    public void LevelComplete()
    {
        InGameUI.SetActive(false);

        LevelCompletePanel.SetActive(true);

        // Only ever raises the saved value, and only below index 10. Example: finishing scene 3
        // with 3 unlocked saves 4, while replaying scene 2 with 4 unlocked leaves it unchanged.
        if (PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel && Application.loadedLevel < 10)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel + 1);
        }
        // Sent by message name, so the scene needs an object called "UnityAds" with a
        // ShowUnityVideo method.
        GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
    }

    public void LevelFailed()
    {
        InGameUI.SetActive(false);

        LevelFailedPanel.SetActive(true);
        GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
    }

    public void LoadNextLevel()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // Build index 10 is treated as the last level, and finishing it returns to scene 0 instead
        // of loading further.
        if (Application.loadedLevel == 10)
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("Loading");
        }
    }

    /// <summary>
    /// Uses unscaled animation and realtime waits so it advances even while Time.timeScale is 0.
    /// The sequence is a one-second fade, a second toggle with the loading screen, two more
    /// seconds, then the next build index.
    /// </summary>
    public IEnumerator Loading()
    {
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        yield return new WaitForSecondsRealtime(1);

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        loading.SetActive(true);

        yield return new WaitForSecondsRealtime(2);

        SceneManager.LoadScene(Application.loadedLevel + 1);
    }
    
    public void Restart()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        SceneManager.LoadScene(Application.loadedLevel);
    }

    public void GoToMainMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        SceneManager.LoadScene(0);
    }
}

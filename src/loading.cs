/*
 * Resets the time scale to normal, waits 1.5 seconds before calling the ad loader, then 12 more
 * before showing Mainmenu and hiding itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SelteMex;

public class loading : MonoBehaviour
{

    public GameObject Mainmenu;
    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine(OpenMainMenu());
    }

    IEnumerator OpenMainMenu()
    {
		yield return new WaitForSeconds(1.5f);
		MelrovikAds.loadChartboostInter("MainMenu");
        yield return new WaitForSeconds(12.0f);
        Mainmenu.SetActive(true);
        gameObject.SetActive(false);
    }
}

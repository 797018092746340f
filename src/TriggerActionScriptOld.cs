/*
 * Reacts to colliders with an activator tag by showing enableObjects and hiding disableObjects.
 * Objects that carry an EasyTween get its animation instead of a plain toggle. Showing a tweened
 * object also sets the player motor's timeScale to 0. On exit every listed object is toggled back
 * with SetActive alone, and UpdatePointText pages through PointText on a UI panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TriggerActionScriptOld : MonoBehaviour {

    public GameObject PointUI;
    public string[] PointText;
    int text_Index =0;

    public List<string> activatorTags;
    public GameObject[] enableObjects;
    public GameObject[] disableObjects;
    public bool updateArrows;

    public GameManager gameManager;
    public UIController uicontroller;

    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        uicontroller = gameManager.uicontroller;
    }

    /// <summary>
    /// Advances one page per call and hides the "Next" child on the last page. Example: with three
    /// texts the index goes 0 to 1 to 2 and Next disappears at 2; later calls only play the click.
    /// </summary>
    public void UpdatePointText()
    {
        uicontroller.GetComponent<AudioSource>().PlayOneShot(uicontroller.buttonPress);

        if (text_Index < PointText.Length - 1)
        {
            text_Index++;
            PointUI.transform.FindChild("PointText").GetComponent<Text>().text = PointText[text_Index];

            if(text_Index == PointText.Length - 1)
            {
                PointUI.transform.FindChild("Next").gameObject.SetActive(false);
            }
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            if (updateArrows)
            {
                gameManager.UpdateArrows();
            }
            foreach (GameObject obj in enableObjects)
            {
                if (obj.GetComponent<EasyTween>() != null)
                {
                    // Sets the player motor's timeScale to 0 for each tweened object being shown.
                    gameManager.player.GetComponent<Invector.vThirdPersonMotor>().timeScale = 0;
                    obj.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                    Debug.Log(col.gameObject.name);
                    
                }
                else
                {
                    obj.SetActive(true);
                }
            }
        }

        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in disableObjects)
            {
                if (obj.GetComponent<EasyTween>() != null)
                {
                    obj.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    obj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Exit ignores EasyTween and sets active states directly, undoing the entry toggles.
    /// </summary>
    public void OnTriggerExit(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in enableObjects)
            {
                obj.SetActive(false);
            }
        }

        if (activatorTags.Contains(col.gameObject.tag))
        {
            foreach (GameObject obj in disableObjects)
            {
                obj.SetActive(true);
            }
        }
    }
}

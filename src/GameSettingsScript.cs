/*
 * Shadow settings panel: on enable it finds the scene's directional light and loads the current
 * shadow type and resolution into two dropdowns; OK writes the dropdowns back and Cancel just
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsScript : MonoBehaviour
{

    public Light dirLight;
    public Dropdown shadows, shadowQuality;
    
    void OnEnable()
    {

        dirLight = GameObject.Find("Directional light").GetComponent<Light>();

        LoadCurrentSettings();
    }

    public void LoadCurrentSettings()
    {

        // Only soft shadows and no shadows map to options, so hard shadows leave the dropdown as
        // it was.
        if (dirLight.shadows == LightShadows.Soft)
        {
            shadows.value = 0;
        }
        else if (dirLight.shadows == LightShadows.None)
        {
            shadows.value = 1;
        }

        // The dropdown index is the ShadowResolution enum value, for example 0 for Low.
        shadowQuality.value = System.Convert.ToInt32(QualitySettings.shadowResolution);

    }

    public void SetSettings()
    {
        if (shadows.value == 0)
        {

            dirLight.shadows = LightShadows.Soft;

        }
        else if (shadows.value == 1)
        {

            dirLight.shadows = LightShadows.None;

        }

        QualitySettings.shadowResolution = (ShadowResolution) shadowQuality.value;
    }

    public void CancelButton()
    {
        this.gameObject.SetActive(false);
    }

    public void OKButton()
    {
        SetSettings ();
        this.gameObject.SetActive(false);
    }

    

}

/*
 * Polls SelteMex.MelrovikAds.CrossPromoPackages once per second until it is set, picks one
 * '*'-separated package name at random, downloads that package's PNG icon and shows it in
 * crossPromoIconImage. The picked packageName is shared with CrossPromoClick, which opens that
 * package's Play Store page, so a click before a pick sends no id.
 */
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class CrossPromoIcon : MonoBehaviour
{
    private string packageName;
    string url = "http://cdn.promo-host.example/sdk/unity/gss3D/iconng/";
    public RawImage crossPromoIconImage;

    // Use this for initialization
    private void Start()
    {

        StartCoroutine(GetPackages());
    }

    private IEnumerator GetPackages()
    {
        yield return new WaitForSeconds(1);

        if (SelteMex.MelrovikAds.CrossPromoPackages != null)
        {
            PickPackage(SelteMex.MelrovikAds.CrossPromoPackages);
            // url is extended in place, so it must run only once; with "a*b" and "b" picked, the
            // base gets "b.png" appended.
            url = url + packageName + ".png";
            print("FINAL URL " + url);
            StartCoroutine(GetIcon());
        }
        else
        {
            // Each retry is a new coroutine that waits one more second before checking again.
            StartCoroutine(GetPackages());
        }
    }

    private IEnumerator GetIcon()
    {
        WWW www = new WWW(url);
        print("IMAGE GET BeFORE");
        yield return www;
        print("IMAGE GET");
        print(www.texture.name);

        // The icon is shown only if a DNS lookup succeeds and the download brought no error.
        if (HasConnection() && string.IsNullOrEmpty(www.error))
        {
            crossPromoIconImage.texture = www.texture;
            crossPromoIconImage.enabled = true;

        }
        else
            SelteMex.UtilsGssSdk.Log("Internet Not Available");

        www.Dispose();
    }

    public static bool HasConnection()
    {
        try
        {
            // The lookup runs synchronously, and any exception it throws counts as no connection.
            Dns.GetHostEntry("www.google.com");
            return true;
        }
        catch
        {
            return false;
        }
    }

    private void PickPackage(string packages)
    {
        string[] words = packages.Split('*');

        // The integer Random.Range excludes its maximum, so the index spans every entry; an empty
        // list string yields one empty name.
        packageName = words[Random.Range(0, words.Length)];

        print(packageName);
    }

    public void CrossPromoClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageName);
    }
}

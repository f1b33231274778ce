/*
 * On startup applies first-run defaults, stores a language from the system language when none is
 * saved, applies the saved quality level and initializes the ad SDK; IntroQuit then loads the
 * Garage scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Intro : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // GetBool returns false for a missing key, so this block runs only until fp is saved; it
        // adds 9000 to any stored rcount rather than replacing it.
        ObscuredBool fp = ObscuredPrefs.GetBool("fp");
        if (!fp)
        {
            int rcount = ObscuredPrefs.GetInt("rcount");
            ObscuredPrefs.SetInt("rcount", rcount+9000);
            ObscuredPrefs.SetBool("fp", true);
            ObscuredPrefs.SetBool("isbZAZ965", true);
            ObscuredPrefs.SetInt("selectedPlayer", 0);
        }

        string lang = ObscuredPrefs.GetString("lang", string.Empty);

        if (lang == string.Empty)
        {
            if (Application.systemLanguage == SystemLanguage.Russian) 
            {
                ObscuredPrefs.SetString("lang", "Russian");
            }
            else
            {
                ObscuredPrefs.SetString("lang", "English");
            }
        }

        // With no saved value, quality level 0 is applied.
        int quality = ObscuredPrefs.GetInt("quality", 0);
        QualitySettings.SetQualityLevel(quality, true);

        // RewardedVideo
        var appKey = "APPODEAL_APP_KEY_PLACEHOLDER";
        AppodealAds.Unity.Api.Appodeal.disableNetwork ("startapp");
        AppodealAds.Unity.Api.Appodeal.initialize (appKey, 129);
    }
	
    public void IntroQuit()
    {
        Application.LoadLevel("Garage");
    }
}

/*
 * Shows a Unity Ads video at each fifth death unless "No ads" is set, reading PlayerPrefs counters
 * that other scripts write.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class AdsController : MonoBehaviour
{
    string gameID = "YOUR_UNITY_ADS_GAME_ID";
    string videoAd = "video";

    void Start()
    {
        Monetization.Initialize(gameID, false);
    }

    void Update()
    {
        // Ads holds the death count; a nonzero multiple of five, such as 5 or 10, triggers a show.
        if (PlayerPrefs.GetInt("No ads") == 0 && PlayerPrefs.GetInt("Ads") != 0 && PlayerPrefs.GetInt("Ads") % 5 == 0)
            if (Monetization.IsReady(videoAd))
            {
                ShowAdPlacementContent ad = Monetization.GetPlacementContent(videoAd) as ShowAdPlacementContent;
                if (ad != null)
                {
                    ad.Show();
                    // Moving Ads off the multiple stops later frames from showing again until a
                    // death writes a new count.
                    PlayerPrefs.SetInt("Ads", PlayerPrefs.GetInt("Ads") + 1);
                }
            }

    }
}

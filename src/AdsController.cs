using UnityEngine;
using UnityEngine.Monetization;

public class AdsController : MonoBehaviour
{
    string gameID = "YOUR_UNITY_ADS_GAME_ID";
    string videoAd = "video";
    int i;

    void Start()
    {
        Monetization.Initialize(gameID, false);
    }

    void Update()
    {
        // Shows an ad on every fifth death (counts 5, 10, ...) unless ads were removed.
        if (PlayerPrefs.GetInt("No ads") == 0 && PlayerPrefs.GetInt("Ads") != 0 && PlayerPrefs.GetInt("Ads") % 5 == 0)
            if (Monetization.IsReady(videoAd))
            {
                ShowAdPlacementContent ad = null;
                ad = Monetization.GetPlacementContent(videoAd) as ShowAdPlacementContent;
                if (ad != null)
                {
                    ad.Show();
                    // Moving the count off the multiple stops the same ad showing again next
                    // frame.
                    i = PlayerPrefs.GetInt("Ads");
                    i++;
                    PlayerPrefs.SetInt("Ads", i);
                }
            }

    }
}

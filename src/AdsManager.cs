/*
 * Plays Unity Ads videos and logs an error when the requested placement is not ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    public void playVideo()
    {
        // The int overload excludes the maximum, so random is 1, 2 or 3, giving a one-in-three
        // chance of a video.
        var random = Random.Range(1, 4);

        if (random == 2)
        {
            if (Advertisement.IsReady("video"))
                Advertisement.Show("video");
            else
                Debug.Log("Ads Error!");
        }

        Debug.Log(random);
    }

    public void playRewardVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
            Advertisement.Show("rewardedVideo");
        else
            Debug.Log("Ads Error!");
    }

}

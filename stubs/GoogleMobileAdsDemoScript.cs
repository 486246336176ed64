// Stand-in for the mobile ads plug-in's demo script (an ad service, not rebuilt): it only logs that an interstitial would show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => Debug.Log("ads stand-in: an interstitial ad would show now");
}

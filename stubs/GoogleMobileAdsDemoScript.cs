// Stand-in for the mobile ad plug-in's script: no ad service here. Each call logs what the
// real service would do; nothing goes over the network.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void HideBannerAds() { Debug.Log("Ad: banner hidden"); }
	public void showB() { Debug.Log("Ad: banner shown"); }
	public void showI() { Debug.Log("Ad: interstitial shown"); }
	public void MoreGamesLink() { Debug.Log("Ad: more-games page opened"); }
	public void RateUsLink() { Debug.Log("Ad: rate page opened"); }
}

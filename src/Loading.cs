/*
 * Hides the banner ad on entering, then immediately loads the Level1 scene.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	void Start () {
		GameObject Add = GameObject.Find("Add");
		GoogleMobileAdsDemoScript jsScript = Add.GetComponent<GoogleMobileAdsDemoScript>();
		jsScript.HideBannerAds();
		Application.LoadLevel("Level1");
	}
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage clock on MainCamera: counts i, the seconds left, down while timemilli is set. At 0 the
/// level fails as it does after the fifth crash.
/// </summary>
public class Timer : MonoBehaviour {
	public int i;
	public bool timemilli;
	public Text timeText;

	void Start () {
		timemilli = true;
		StartCoroutine("GoTimer");
	}

	void Update () {
		// For example, 65 gives "01:05".
		timeText.text = (i / 60).ToString("00") + ":" + (i % 60).ToString("00");
	}

	IEnumerator GoTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (timemilli)
			{
				i--;
				if (i <= 0)
				{
					StartCoroutine("TimesUp");
					yield break;
				}
			}
		}
	}

	IEnumerator TimesUp()
	{
		timemilli = false;
		GameObject foo = GameObject.Find("MainCamera");
		CarParking CP = foo.GetComponent<CarParking>();
		CP.supposelevelfail = false;
		PlayArea PA = foo.GetComponent<PlayArea>();
		PA.TimesUp.enabled = true;
		GameObject foo1 = GameObject.Find("forSound");
		BGSound bs = foo1.GetComponent<BGSound>();
		bs.playAreaStop();

		yield return new WaitForSeconds(1f);
		PA.TimesUp.enabled = false;
		PlayerPrefs.SetInt("ChooseCar", 0);
		GameObject go = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = go.GetComponent<GoogleMobileAdsDemoScript>();
		add.showI();
		PA.LevelFailedAlert.enabled = true;
		bs.GameOverPlay();
		Time.timeScale = 0;
	}
}

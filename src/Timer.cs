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
					// Time is up: parking can no longer start, then the level fails as after the
					// fifth crash.
					timemilli = false;
					GetComponent<CarParking>().supposelevelfail = false;
					GetComponent<PlayArea>().TimesUp.enabled = true;
					GameObject forSound = GameObject.Find("forSound");
					BGSound bs = forSound.GetComponent<BGSound>();
					bs.playAreaStop();
					GetComponent<CarLife>().StartCoroutine("WaitFor2Seconds");
					yield break;
				}
			}
		}
	}
}

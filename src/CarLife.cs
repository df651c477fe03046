/*
 * Counts crashes as steps off a life bar and ends the level on the fifth. CarDriver sets i when it
 * hits a Lamp, Building or AICar, and Update turns each set flag into one step. At five hits it
 * halts the timer, blocks parking wins and shows the crash image, then a coroutine shows the
 * failure screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarLife : MonoBehaviour
{
	public Scrollbar life;
	public float lifex = 1f;
	public bool i;
	public bool wait; 
	public int a;

	void Start()
	{
		life = life.GetComponent<Scrollbar>();
		i = false;

	}

	void Update()
	{
		if (i)
		{
			// Each hit takes 0.2 off, so five hits bring the bar from 1 to about 0.
			lifex -= 0.2f;
			life.size = lifex;
			a++;
			i = false;

		}
		if (a == 5)
		{
			GameObject foo = GameObject.Find("MainCamera");
			Timer T = foo.GetComponent<Timer>();
			T.timemilli = false;

			CarParking CP = foo.GetComponent<CarParking>();
			CP.supposelevelfail = false;
			PlayArea PA = foo.GetComponent<PlayArea>();
			PA.Crashed.enabled = true;
			GameObject forSound = GameObject.Find("forSound");
			BGSound bs = forSound.GetComponent<BGSound>();
			bs.playAreaStop();
		
			StartCoroutine("WaitFor2Seconds");
		}
	}
		
	IEnumerator WaitFor2Seconds()
	{
		yield return new WaitForSeconds(1f);
		GameObject foo = GameObject.Find("MainCamera");
		PlayArea PA = foo.GetComponent<PlayArea>();
		PA.Crashed.enabled = false;		
		PlayerPrefs.SetInt("ChooseCar", 0);
		GameObject go = GameObject.Find("Add");
		GoogleMobileAdsDemoScript add = go.GetComponent<GoogleMobileAdsDemoScript>();

		add.showI();

		PA.LevelFailedAlert.enabled = true;
		GameObject forSound = GameObject.Find("forSound");
		BGSound bs = forSound.GetComponent<BGSound>();
		bs.GameOverPlay();

		Time.timeScale = 0;
		StopCoroutine("WaitFor2Seconds");
	}
}

/*
 * Fills a parking bar while the car rests on Parking ground. CarDriver sets park when the car is
 * stopped there, and when it moves it clears park, health and b and stops ptimer. Update starts
 * ptimer once per stop, unless a crash has cleared supposelevelfail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarParking : MonoBehaviour
{
	public Scrollbar parkingbar;
	public float health;
	public int b;
	public bool park;
	public bool supposelevelfail;
	public GameObject parkingbarshow;
	public float value = 5f;

	void Start()
	{
		parkingbar = parkingbar.GetComponent<Scrollbar>();
		park = false;
		supposelevelfail = true;
		parkingbarshow.SetActive(false);
		parkingbar.size = health / 100;
	}

	void Update()
	{
		if (park)
		{

			if (supposelevelfail)
			{
				parkingbarshow.SetActive(true);
				StartCoroutine("ptimer");
				park = false;

			}
		}
		else
		{
			parkingbar.size = health / 100;
		}
	}
	IEnumerator ptimer()
	{
		while (true)
		{
			b++;
			yield return new WaitForSeconds(0.2f);
			parkingbar.size = health / 100;
			health += value;
			
			// With value 5 and health starting at 0, size first reads 1 on the 21st tick, about
			// 4.2 seconds in.
			if (parkingbar.size == 1)
			{
				StopCoroutine("ptimer");
				b = 0;
				parkingbarshow.SetActive(false);

				int current = PlayerPrefs.GetInt("MyCar");

				GameObject foo = GameObject.Find("MainCamera");
				PlayArea PA = foo.GetComponent<PlayArea>();
				// MyCar picks the active car from UserCar, and disabling its CarDriver ends
				// driving input after the win.
				CarDriver CD = PA.UserCar[current].GetComponent<CarDriver>();


				CD.FireWorks.SetActive(true);

				GameObject forSound = GameObject.Find("forSound");
				BGSound bs = forSound.GetComponent<BGSound>();
				bs.bgStop();
				bs.playAreaStop();
				bs.GameWinPlay();
				CD.enabled=false;

				Timer T = foo.GetComponent<Timer>();
				T.StopCoroutine("GoTimer");
				T.timemilli = false;

				StartCoroutine("GameOver");
			}
		}
	}

	IEnumerator GameOver()
	{
		// Waits five seconds after the win before the game over screen and the level-up.
		yield return new WaitForSeconds(5f);
		GameObject foo = GameObject.Find("MainCamera");
		GameOver GO = foo.GetComponent<GameOver>();
		GO.gameover();

		PlayArea PA = foo.GetComponent<PlayArea>();
		PA.levelUpValueSet();

		StopCoroutine("ptimer");
		StopCoroutine("GameOver");
	}
}

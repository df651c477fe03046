/*
 * Makes a spectator cheer when the player's car comes close. The animation is picked once from the
 * "Boy" pref in Start. Each frame the player's car is found through PlayArea on the object named
 * "MainCamera", using the "MyCar" pref as the index.
 */
using UnityEngine;

public class Boy : MonoBehaviour {
   public int b;
    void Start () {
		b= PlayerPrefs.GetInt("Boy");
	}
	
	// Update is called once per frame
	void Update () {
		int myCar = PlayerPrefs.GetInt("MyCar");
		GameObject camera = GameObject.Find("MainCamera");
		PlayArea playareaobj = camera.GetComponent<PlayArea>();
		float muDist=Vector3.Distance(this.transform.position,playareaobj.UserCar[myCar].transform.position);
		// Within 2.5 units, b selects the animation; any value other than 0, 1 or 2 plays none.
		if(muDist<2.5){
			if(b==0)
				this.animation.Play("BoyClapping");
			else if (b==1)
				this.animation.Play("BoyStandingClapping");
			else if(b==2)
				this.animation.Play("BoyShouting");
			
		}
		else
		{
			// Out of range, all three animations are stopped whichever one was playing.
			this.animation.Stop("BoyClapping");
			this.animation.Stop("BoyStandingClapping");
			this.animation.Stop("BoyShouting");
		}
	}
}

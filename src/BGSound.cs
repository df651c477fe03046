/*
 * Keeps one audio object alive across scene loads and exposes play and stop calls for its sound
 * sources through the static Instance. A later copy destroys itself in Awake, so Instance keeps
 * pointing at the first one.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {
	private static BGSound instance = null;
	public AudioSource BackGroundSound,BTSound,playarea1,playarea2,StartPlaySound,PointCollectSound,GameWin,GameOver,StarSound;
	public int rad;


	public static BGSound Instance
	{
		get {return instance;} 
	
	}
	void Awake ()
	{
		if (instance != null && instance != this)
		{
			// The return keeps the copy being destroyed from marking itself persistent.
			Destroy(gameObject);
		     return;
		}
		else
		{
		instance = this;
		}
		DontDestroyOnLoad(gameObject);
	}
	void Start () {
	 
	}
	void FixedUpdate () {
	 
	}
	public void bgPlay()
	{
		this.BackGroundSound.Play();
	}
	public void bgStop()
	{
	    this.BackGroundSound.Stop();
	}
    public void playAreaPlay(){
			{
			// With integer arguments the upper bound is exclusive, so this yields 0 or 1, and one
			// of the two play-area tracks starts while the other stops.
			int rad = Random.Range(0,2);

			if(rad==0){this.playarea1.Play();this.playarea2.Stop();}
			else if (rad==1){this.playarea2.Play();this.playarea1.Stop();}
			else{this.playarea1.Play();this.playarea2.Stop();}
			}
     }
    public void playAreaStop(){

			this.playarea1.Stop();
			this.playarea2.Stop();

    }

	public void BTEffect()
	{
		this.BTSound.Play();
	}
	public void PointCollect()
	{
		this.PointCollectSound.Play();
	}
	public void PlayAreaStart()
	{
		// GetInt returns 0 for a missing key, so the start sound plays unless MyCar is saved as 1.
		if (PlayerPrefs.GetInt("MyCar") == 1)
		
			return;
		

		else
		this.StartPlaySound.Play();
	}

	public void GameOverPlay()
	{
		this.GameOver.Play();
		
	}
	public void GameWinPlay()
	{
		this.GameWin.Play();
		
	}
}

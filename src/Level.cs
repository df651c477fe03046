/*
 * Sets up one stage of the level scene from two stored preferences: "ParkingPlace" picks the stage
 * (1 to 25) and "MyCar" picks which entry of UserCar to enable. Start hides every park point and
 * decoration, pushes the stage's time limit into the Timer, GameOver and PlayArea components on
 * MainCamera, places the chosen car, puts this object above it and then calls ShowPoints.
 * ShowPoints enables the stage's checkpoint container and shows only its first checkpoint. Each
 * later ShowNextPoint call reveals the next checkpoint and, after the last one, the stage's park
 * point. PlayArea.RetryClick reads p back from this component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Level : MonoBehaviour {
    /// <summary>
    /// Indexed by the "MyCar" preference; Start enables only that entry and moves it to the stage's
    /// start pose.
    /// </summary>
    public Transform[] UserCar;
	/// <summary>
	/// One park point per stage, indexed by stage minus one; all are hidden in Start and one is
	/// shown by ShowNextPoint after the last checkpoint.
	/// </summary>
	public GameObject[] ParkPoints;

	/// <summary>
	/// Checkpoints of the current stage in hierarchy order, rebuilt by ShowPoints; PointNumber
	/// indexes into it.
	/// </summary>
	public List<Transform> Points;
	public Transform[] point_objs;
	
    /// <summary>
    /// One checkpoint container per stage, indexed by stage minus one; ShowPoints leaves only the
    /// current one active.
    /// </summary>
    public Transform[] Level1;
    private CarCamera jsScript;
    /// <summary>
    /// Holds the 1-based stage number during Start, then ShowPoints decrements it, so afterwards it
    /// is the 0-based index.
    /// </summary>
    public int pp;
    /// <summary>
    /// Start activates exactly one entry per stage; the branches use indices 0 through 10, so at
    /// least 11 entries are needed.
    /// </summary>
    public GameObject[] XmasDecoration;
    /// <summary>
    /// Index into Points of the checkpoint last revealed; starts at 0 because ShowPoints shows
    /// Points[0] itself.
    /// </summary>
    private int PointNumber;
    public Text checkPoints;
    private int XD;
    /// <summary>
    /// Stage number minus one, kept unchanged after ShowPoints alters pp; stage 7 gives 6.
    /// </summary>
    public int p;


    void Start () {
        // Index of the selected car; it must be a valid index into UserCar or every branch below
        // throws.
        int i = PlayerPrefs.GetInt("MyCar");
        PointNumber=0;

        pp = PlayerPrefs.GetInt("ParkingPlace");
		
		// Park points stay hidden until ShowNextPoint has passed every checkpoint.
		foreach(GameObject park in ParkPoints)
		{
			park.SetActive(false);
		}
		foreach(GameObject anim in XmasDecoration)
		{
			anim.SetActive(false);
		}
        p=pp;
        p--;
        // MainCamera must exist and carry GameOver, PlayArea and Timer, since each branch below
        // writes to all three without a null check.
        GameObject cam = GameObject.Find("MainCamera");
        GameOver gameOver = cam.GetComponent<GameOver>();
        PlayArea playArea = cam.GetComponent<PlayArea>();
        Timer timer = cam.GetComponent<Timer>();
		
        
        
        // Each stage branch follows one pattern: write the "Boy" (0 or 2) and "Girl" (0 or 1)
        // preferences, activate one XmasDecoration entry, give the same number of seconds to
        // timer.i, gameOver.tTime, gameOver.starscore and playArea.time, and set the car's
        // position and yaw. A stage outside 1 to 25 matches no branch, so the car keeps its scene
        // pose and no time is set.
        if (pp == 1)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[0].SetActive(true);
            timer.i = 65;
            gameOver.tTime = 65;
            gameOver.starscore = 65;
            playArea.time = 65;
            // Yaw 180 turns the car to face world -Z; the other branches use 0, 90 or 270 in the
            // same way.
            UserCar[i].transform.position = new Vector3(-10.407f, -2.34f, 18.72f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 180, 0);
        
        }
        else if (pp == 2)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 1);
			XmasDecoration[4].SetActive(true);
            timer.i = 54;
            gameOver.tTime = 54;
            gameOver.starscore = 54;
            playArea.time = 54;
            UserCar[i].transform.position = new Vector3(-28.09f, -2.106f, 15.81f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (pp == 3)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[1].SetActive(true);
            timer.i = 69;
            gameOver.tTime = 69;
            gameOver.starscore = 69;
            playArea.time = 69;
            UserCar[i].transform.position = new Vector3(-25.341f, -2.11f, -8.49f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if (pp == 4)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[3].SetActive(true);
            timer.i = 64;
            gameOver.tTime = 64;
            gameOver.starscore = 64;
            playArea.time = 64;
            UserCar[i].transform.position = new Vector3(27.8f, -2.557f, -7.742f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 5)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[0].SetActive(true);
            timer.i = 80;
            gameOver.tTime = 80;
            gameOver.starscore = 80;
            playArea.time = 80;
            UserCar[i].transform.position = new Vector3(27.8f, -2.624f, 5.73f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 6)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 1);
            // Decoration entry 7 is shared by stages 6, 11, 13, 16, 18, 20 and 24; entries are
            // reused, not one per stage.
            XmasDecoration[7].SetActive(true);
            timer.i = 70;
            gameOver.tTime = 70;
            gameOver.starscore = 70;
            playArea.time = 70;
            UserCar[i].transform.position = new Vector3(21.874f, -2.647f, 17.548f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (pp == 7)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[1].SetActive(true);
            timer.i = 86;
            gameOver.tTime = 86;
            gameOver.starscore = 86;
            playArea.time = 86;
            UserCar[i].transform.position = new Vector3(12.06f, -2.409f, 3.29f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (pp == 8)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[8].SetActive(true);
            timer.i = 76;
            gameOver.tTime = 76;
            gameOver.starscore = 76;
            playArea.time = 76;
            UserCar[i].transform.position = new Vector3(2.92f, -2.675f, 19.748f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if (pp == 9)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[6].SetActive(true);
            timer.i = 106;
            gameOver.tTime = 106;
            gameOver.starscore = 106;
            playArea.time = 106;
            UserCar[i].transform.position = new Vector3(3.259f, -2.297f, -8.34f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (pp == 10)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[9].SetActive(true);
            timer.i = 87;
            gameOver.tTime = 87;
            gameOver.starscore = 87;
            playArea.time = 87;
            UserCar[i].transform.position = new Vector3(10.712f, -2.415f, 0.652f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 11)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[7].SetActive(true);
            timer.i = 93;
            gameOver.tTime = 93;
            gameOver.starscore = 93;
            playArea.time = 93;
            UserCar[i].transform.position = new Vector3(25.84f, -2.594f, 12.512f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 12)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            // Index 10, also used by stage 15, is the highest decoration index any branch touches.
            XmasDecoration[10].SetActive(true);
            timer.i = 83;
            gameOver.tTime = 83;
            gameOver.starscore = 83;
            playArea.time = 83;
            UserCar[i].transform.position = new Vector3(17.6f, -2.353f, -5.81f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 13)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[7].SetActive(true);
            timer.i = 110;
            gameOver.tTime = 110;
            gameOver.starscore = 110;
            playArea.time = 110;
            UserCar[i].transform.position = new Vector3(-17.36f, -2.072f, -4.66f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (pp == 14)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[2].SetActive(true);
            timer.i = 89;
            gameOver.tTime = 89;
            gameOver.starscore = 89;
            playArea.time = 89;
            UserCar[i].transform.position = new Vector3(-5.46f, -2.308f, 12.14f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (pp == 15)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[10].SetActive(true);
            timer.i = 116;
            gameOver.tTime = 116;
            gameOver.starscore = 116;
            playArea.time = 116;
            UserCar[i].transform.position = new Vector3(6.04f, -2.31f, -11.36f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if (pp == 16)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[7].SetActive(true);
            timer.i = 98;
            gameOver.tTime = 98;
            gameOver.starscore = 98;
            playArea.time = 98;
            UserCar[i].transform.position = new Vector3(7.856f, -2.377f, 3.475f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if (pp == 17)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[5].SetActive(true);
            timer.i = 116;
            gameOver.tTime = 116;
            gameOver.starscore = 116;
            playArea.time = 116;
            UserCar[i].transform.position = new Vector3(15.35f, -2.284f, -14.38f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 18)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[7].SetActive(true);
            timer.i = 115;
            gameOver.tTime = 115;
            gameOver.starscore = 115;
            playArea.time = 115;
            UserCar[i].transform.position = new Vector3(14.81f, -2.421f, 4.955f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (pp == 19)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[9].SetActive(true);
            timer.i = 113;
            gameOver.tTime = 113;
            gameOver.starscore = 113;
            playArea.time = 113;
            UserCar[i].transform.position = new Vector3(-14.7f, -2.194f, -1.48f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if (pp == 20)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 1);
            XmasDecoration[7].SetActive(true);
            timer.i = 106;
            gameOver.tTime = 106;
            gameOver.starscore = 106;
            playArea.time = 106;
            UserCar[i].transform.position = new Vector3(7.49f, -2.288f, -0.311f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        else if (pp == 21)
        {
            PlayerPrefs.SetInt("Boy", 0);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[5].SetActive(true);
            timer.i = 82;
            gameOver.tTime = 82;
            gameOver.starscore = 82;
            playArea.time = 82;
            UserCar[i].transform.position = new Vector3(3.42f, -2.293f, -17.41f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (pp == 22)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[1].SetActive(true);
            timer.i = 78;
            gameOver.tTime = 78;
            gameOver.starscore = 78;
            playArea.time = 78;
            UserCar[i].transform.position = new Vector3(-21.03f, -2.14f, -7f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 23)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[8].SetActive(true);
            timer.i = 98;
            gameOver.tTime = 98;
            gameOver.starscore = 98;
            playArea.time = 98;
            UserCar[i].transform.position = new Vector3(-3.17f, -2.29f, 3.15f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 24)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[7].SetActive(true);
            timer.i = 98;
            gameOver.tTime = 98;
            gameOver.starscore = 98;
            playArea.time = 98;
            UserCar[i].transform.position = new Vector3(17.334f, -2.319f, -14.335f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else if (pp == 25)
        {
            PlayerPrefs.SetInt("Boy", 2);
            PlayerPrefs.SetInt("Girl", 0);
            XmasDecoration[4].SetActive(true);
            timer.i = 120;
            gameOver.tTime = 120;
            gameOver.starscore = 120;
            playArea.time = 120;
            UserCar[i].transform.position = new Vector3(24.5f, -2.612f, 19.9f);
			UserCar[i].transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        // The scene holds the cars inactive; only the chosen one runs.
        UserCar[i].gameObject.SetActive(true);

		// Reads the same preference as i, so k equals i and this is the same car.
		int k = PlayerPrefs.GetInt("MyCar");
        Vector3 v = UserCar[k].transform.position;
        // This object is placed 3 units above the car with the car's rotation; a car at y -2.34
        // puts it at y 0.66.
        transform.position = new Vector3(v.x, v.y + 3.0f, v.z);
        transform.rotation = UserCar[k].transform.rotation;
        // Must run last: it decrements pp, so anything after it reading pp would get the 0-based
        // index.
        ShowPoints();
	}
	

	void Update () {
		
	}
	
	/// <summary>
	/// Hides all stage containers, then enables the current one and collects its descendants named
	/// "Particle System 1" in hierarchy order. The GetComponentsInChildren overload used skips
	/// inactive descendants, so checkpoints must be active in the scene to be found. All found
	/// points are hidden, the counter text shows their total and only the first is shown. At least
	/// one such point must exist, since Points[0] is read without a check.
	/// </summary>
	void ShowPoints(){
        foreach (Transform tr in Level1)
        {
            tr.gameObject.SetActive(false);
        }
        // Converts the stage number to a 0-based index for Level1; stage 1 selects Level1[0].
        pp--;
        Level1[pp].gameObject.SetActive(true);
       
        point_objs = Level1[pp].GetComponentsInChildren<Transform>();
        
        Points = new List<Transform>();
        
        foreach (Transform point in point_objs)
        {
            // Selection is by exact object name, so a renamed checkpoint is silently left out of
            // Points.
            if (point.name == "Particle System 1")
            {
            point_objs = Level1[pp].GetComponentsInChildren<Transform>();
        
            Points.Add(point);
            }
            
        }


        foreach (Transform point in Points)
        {
            point.gameObject.SetActive(false);
            
        }
        int count = Points.Count;
        // Two-digit format: 7 checkpoints display as "07", and 120 would display as "120".
        checkPoints.text = count.ToString("00");
        Points[0].gameObject.SetActive(true);
		
		

    }
	
	/// <summary>
	/// Advances one checkpoint per call. With 3 points, Start shows index 0, the first two calls
	/// show 1 and 2, the third call (PointNumber 3) shows the park point and any later call does
	/// nothing. Earlier checkpoints are not hidden here.
	/// </summary>
	public void ShowNextPoint()
	{
		PointNumber++;
        if (PointNumber < Points.Count) 
		{
            Points[PointNumber].gameObject.SetActive(true);
        }
        else if (PointNumber == Points.Count) {
            // Re-reads the stage from preferences because pp has already been made 0-based by
            // ShowPoints.
            int k = PlayerPrefs.GetInt("ParkingPlace");
            k--;
			ParkPoints[k].SetActive(true);
            // Car 2 gets its park point resized to 0.17 by 0.3 by 0.35; other cars keep the
            // scene's scale.
            if(PlayerPrefs.GetInt("MyCar") == 2){
                ParkPoints[k].transform.localScale = new Vector3(0.17f, 0.3f, 0.35f);
            }
			else
			{
				return;
			}
        }
		else
		{
			return;
		}
	}
}

using UnityEngine;

/// <summary>
/// Level-completed dialog on MainCamera: scores the seconds left and keeps the stage's high score
/// and best time under the keys PlayArea.Start reads.
/// </summary>
public class GameOver : MonoBehaviour {
	public int tTime;
	public int starscore;

	public void gameover()
	{
		PlayArea PA = GetComponent<PlayArea>();
		Timer T = GetComponent<Timer>();
		PA.LevelCompletedAlert.enabled = true;

		int taken = tTime - T.i;
		int score = starscore - taken;
		int stage = PlayerPrefs.GetInt("ParkingPlace");
		if (score > PlayerPrefs.GetInt("HighScore" + stage))
			PlayerPrefs.SetInt("HighScore" + stage, score);
		int best = PlayerPrefs.GetInt("BestTime" + stage);
		if (best == 0 || taken < best)
			PlayerPrefs.SetInt("BestTime" + stage, taken);

		best = PlayerPrefs.GetInt("BestTime" + stage);
		PA.Highscore.text = PlayerPrefs.GetInt("HighScore" + stage).ToString();
		PA.BestTime.text = (best / 60).ToString("00") + ":" + (best % 60).ToString("00");
	}
}

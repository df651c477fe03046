using UnityEngine;

/// <summary>
/// On-screen wheel (controller 0): while pressed, the pointer's offset from where it was pressed
/// turns the wheel up to 30 degrees either way, full at the image's width, and steers the chosen
/// car through CarDriver.currentsteer.
/// </summary>
public class SteeringWheel : MonoBehaviour {
	private bool touched;
	private float startX;

	void Update () {
		if (!touched)
			return;
		float angle = (Input.mousePosition.x - startX) / GetComponent<RectTransform>().sizeDelta.x * 30f;
		angle = Mathf.Clamp(angle, -30f, 30f);
		transform.rotation = Quaternion.Euler(0, 0, -angle);
		CarDriver CD = Driver();
		CD.currentsteer = angle;
		CD.leftCheck = angle < 0;
		CD.rightCheck = angle > 0;
	}

	public void touchDownWheel()
	{
		touched = true;
		startX = Input.mousePosition.x;
	}
	public void touchUpWheel()
	{
		touched = false;
		transform.rotation = Quaternion.identity;
		CarDriver CD = Driver();
		CD.leftCheck = false;
		CD.rightCheck = false;
	}

	CarDriver Driver()
	{
		PlayArea PA = GameObject.Find("MainCamera").GetComponent<PlayArea>();
		return PA.UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>();
	}
}

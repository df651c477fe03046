using UnityEngine;

/// <summary>
/// Follows the chosen car: distance behind it along the axis CarDriver drives it, 3 above, turned
/// as the car is.
/// </summary>
public class CarCamera : MonoBehaviour {
	public float distance;

	void Update () {
		Transform car = GetComponent<PlayArea>().UserCar[PlayerPrefs.GetInt("MyCar")].transform;
		transform.position = car.position - car.right * distance + new Vector3(0, 3.0f, 0);
		transform.rotation = car.rotation;
	}
}

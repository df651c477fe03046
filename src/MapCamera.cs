/*
 * Keeps the map camera's viewport a pixel square at (XX, YY), recomputing its height from MyWidth
 * every frame.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour {
	
	public Camera MapCam;
	public float MYX;
	public float MyWidth;
	public float XX;
	public float YY;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float MyHeight = (Screen.width*MyWidth)/Screen.height;
		MapCam.rect = new Rect(XX, YY, MyWidth, MyHeight);
		
		}
}

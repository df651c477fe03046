/*
 * Drives a wheel-collider car around a loop of waypoints, taken from the children of pathGroup in
 * hierarchy order. Each frame GetSteer turns the front wheels toward the current waypoint, moves
 * to the next one on arrival, wrapping back to the first, and picks a lower top speed near a
 * waypoint. RunJeep then drives or brakes the rear wheels against that top speed. A coroutine
 * sends the car back to its start pose if it has not moved over a ResetTime interval. Contact with
 * a "UserCar" trigger halts the car and pauses the reset until that collider leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AICar : MonoBehaviour {
	public float speed;
	public float SpeedDistance;
	public float ObjDistance;
	private float currentSpeed1;
	private float currentSpeed;
	public Vector3 centerofMass1; 
	public Rigidbody MyCarRB;
	public WheelCollider FrontLeftWheel, FrontRightWheel,RearLeftWheel,RearRightWheel;
	/// <summary>
	/// Waypoints in the order GetComponentsInChildren returns them; curentObj indexes into this
	/// list.
	/// </summary>
	List<Transform> path;
	public Transform pathGroup; 
	public int curentObj = 0;
	private Vector3 MyLastPosition, MyStartPosition;
	private Quaternion MyStartRotation; 
	private float maxTroque = 20f,
	topSpeed = 10,
	decellarationSpeed = 30,
	maxsteer= 50,
	ResetTime = 15;
	private bool run =true;
	private bool UserCarTrigger = true;
	void Start () {
		// Applies the inspector center of mass before the physics simulation uses the body.
		MyCarRB.centerOfMass = centerofMass1;
		MyStartPosition = transform.position;
		MyStartRotation = transform.rotation;
		MyLastPosition = transform.position;
		// The coroutine's first check waits ResetTime seconds, and GetPath runs within this same
		// Start, before the first Update reads path.
		StartCoroutine("AccidentCheck");
		GetPath();
	}
	void Update()
	{
		// Steering and target speed update every frame, even while run is false.
		GetSteer();
		if(run)
			RunJeep();
	}
	void GetPath()
	{
		Transform[] PathObj = pathGroup.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach(Transform PathObjects in PathObj)
		{
			// Skips the group's own transform: only its children are waypoints.
			if(PathObjects != pathGroup)
			{
				path.Add(PathObjects);
			}
		}
	}
    private void GetSteer(){
		// The waypoint is lifted or lowered to the car's own height, so both the angle and the
		// distance are measured flat in the car's local space.
		Vector3 RelativeWayPoint = this.transform.InverseTransformPoint(new Vector3(path[curentObj].position.x,transform.position.y,path[curentObj].position.z));   
		// x over magnitude is the sine of the angle to the waypoint: a point straight ahead gives
		// 0, and one directly to the right gives 1, so 50 degrees.
		float newSteer = maxsteer * (RelativeWayPoint.x / RelativeWayPoint.magnitude);
		FrontLeftWheel.steerAngle = newSteer;
		FrontRightWheel.steerAngle = newSteer;
		// The angle for this frame was already set from the old waypoint; the new target is used
		// from the next frame.
		if(RelativeWayPoint.magnitude<=ObjDistance)
		{
			curentObj ++;
		}
		if(curentObj >= path.Count)
		{
			curentObj = 0;
		}
		// Within SpeedDistance of the waypoint the top speed halves from 10 to 5 km/h.
		if(RelativeWayPoint.magnitude<=SpeedDistance)
		{
			topSpeed = 5;
			
		}
		else
		{
			topSpeed=10;
		}
	}
	void RunJeep() {
		// Velocity is in metres per second; times 3.6 gives km/h, so 2 m/s reads as 7.2.
		speed = this.GetComponent<Rigidbody>().velocity.magnitude*3.6f;
		if (speed <= topSpeed) {
			RearLeftWheel.motorTorque = maxTroque;
			RearRightWheel.motorTorque = maxTroque;
			RearLeftWheel.brakeTorque = 0;
			RearRightWheel.brakeTorque = 0;
		}
		else {
			// Over the limit, the car gets a small reverse torque plus the brake on the rear
			// wheels.
			RearLeftWheel.motorTorque = -1;
			RearRightWheel.motorTorque = -1;
			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque =decellarationSpeed;
		}
		
	}
	IEnumerator AccidentCheck()
	{
		while(true)
		{
			yield return new WaitForSeconds(ResetTime);
			// Only an exact position match counts as stuck, and a car held by the user car's
			// trigger is never reset.
			if(MyLastPosition == transform.position && UserCarTrigger)
			{
				ResetMe();
			}
			MyLastPosition = transform.position;
		}
	}
	public void ResetMe()
	{
		transform.position = MyStartPosition;
		transform.rotation = MyStartRotation;
		// Waypoint progress restarts from the first point together with the pose.
		curentObj = 0;
	}
	void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.tag == "UserCar")
		{
			run = false;
			UserCarTrigger = false;
			// All four wheels are braked hard while the user car is inside the trigger.
			FrontLeftWheel.brakeTorque = 200;
			FrontRightWheel.brakeTorque = 200;
			RearLeftWheel.brakeTorque = 200;
			RearRightWheel.brakeTorque = 200;
		}
    }
	void OnTriggerExit(Collider other)
    {
		if (other.gameObject.tag == "UserCar")
		{
			run = true;
			UserCarTrigger = true;
			FrontLeftWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque = 0;
			RearLeftWheel.brakeTorque = 0;
			RearRightWheel.brakeTorque = 0;
	
		}
    }
}

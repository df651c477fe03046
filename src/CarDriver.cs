using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the player's car from keys, on-screen buttons or tilt, places the wheel meshes, detects a
/// stop inside the bay and reports crashes and checkpoint pickups to components on "MainCamera".
/// </summary>
public class CarDriver : MonoBehaviour
{
	public float maxTroque = 300f; //Max Power of the Car
	public float revMaxTroque = 150f;
	public int topSpeed = 300;//Max Speed
	public float decellarationSpeed = 30f;//When fullspeed pedal is not pressed the car smoothly slows down

	float currentsteer1 = 0.02f;// this is for steearing, when touchDown left
	public float brakeTroque = 50f;
	float lowspeedSteer = 30f; //Max Steer when at lower speeds
	float highspeedsteer = 5f; //Lowest Steer when at high speeds

	public float tiltangle = 50f;


	public Transform ResetPoint;
	public List<Transform> path;
	private Transform[] path_objs;
	public Transform closestTransform;

	public Animator santa; // this is for animation

	WheelHit WheelHitRL;
	WheelHit WheelHitRR;
	WheelHit WheelHitFL;
	WheelHit WheelHitFR;

	public bool hited;

	public bool leftCheckB;// this check when left btn is pressed
	public bool rightCheckB;// this check when right btn is pressed
	[HideInInspector]
	public float speed; //Text to udate Speed
	public WheelCollider FrontLeftWheel; // this all are wheels
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	public bool leftCheck; // this is used for ios swipe left input checking
	public bool rightCheck; // this is used for ios swipe right input checking

	private bool forCheck; //this is used to check button is pressed or not
	private bool revCheck; // this is used to check button pressed or not

	public float currentSpeed;  // passing of text updatation
	public float currentsteer;
	public float speedFactor;//To calculate the speed
	[SerializeField]
	public Vector3 centerofMass1; //using this we can rollover the car, if enough force are garneted.
	public Rigidbody rb;
	private float x;
	public bool brake;
	public bool Drive;
	public bool Back;
	public bool BackToDrive;

	public bool backonetime;

	private int r2;
	private Quaternion rotation;
	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
		// Set before rb is cached; the wheel colliders and the added forces both act around this
		// point, so moving it changes grip and how easily the car rolls.
		GetComponent<Rigidbody>().centerOfMass = centerofMass1; //this will give a proper grip on the ground.(but the vector needs to adjustable, it is not constant,
																//when air drop first touch the ground using suspension will initially fall and touch the ground.)
																

		rb = GetComponent<Rigidbody>();
		hited = true;

		// GetComponentsInChildren includes ResetPoint itself; the comparison below leaves it out,
		// so path holds only the road points under it.
		path_objs = ResetPoint.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach (Transform t in path_objs)
		{
			if (t != ResetPoint)
			{
				path_objs = ResetPoint.GetComponentsInChildren<Transform>();
				path.Add(t);
			}
		}
		FireWorks.SetActive(false);


	}
	/// <summary>
	/// Checkpoints collected this level, shown as two digits, so 7 reads "07".
	/// </summary>
	int count = 0;
	public Transform FL, RL, FR, RR;
	public Text CollectedPoints;
	// Update is called once per frame
	void Update()
	{
		// Steering and torque are set before the wheel meshes are placed and before the park check
		// reads the speed written here.
		moveCar();
		wheelPossision();
		AnimaTionPlay();

		gethited();//check out of tracks

	}

	/// <summary>
	/// Places each wheel mesh on the ground under its collider, or at full suspension drop when the
	/// ray finds nothing within radius plus suspension distance.
	/// </summary>
	public void wheelPossision()   //Three Line code written to avoid the wheels rotating at abns and synchronise with the car
	{

		RaycastHit hit;
		Vector3 wheelPosition;
		if (Physics.Raycast(FrontLeftWheel.transform.position, -FrontLeftWheel.transform.up, out hit, FrontLeftWheel.radius + FrontLeftWheel.suspensionDistance))
		{
			// Lifting the hit point by one radius puts the wheel centre above the ground instead
			// of sinking the mesh into it.
			wheelPosition = hit.point + FrontLeftWheel.transform.up * FrontLeftWheel.radius;

		}
		else
		{
			wheelPosition = FrontLeftWheel.transform.position - FrontLeftWheel.transform.up * FrontLeftWheel.suspensionDistance;
		}
		FL.transform.position = wheelPosition;

		if (Physics.Raycast(RearLeftWheel.transform.position, -RearLeftWheel.transform.up, out hit, RearLeftWheel.radius + RearLeftWheel.suspensionDistance))
		{
			wheelPosition = hit.point + RearLeftWheel.transform.up * RearLeftWheel.radius;
		}
		else
		{
			wheelPosition = RearLeftWheel.transform.position - RearLeftWheel.transform.up * RearLeftWheel.suspensionDistance;
		}
		RL.transform.position = wheelPosition;

		if (Physics.Raycast(FrontRightWheel.transform.position, -FrontRightWheel.transform.up, out hit, FrontRightWheel.radius + FrontRightWheel.suspensionDistance))
		{
			wheelPosition = hit.point + FrontRightWheel.transform.up * FrontRightWheel.radius;
		}
		else
		{
			wheelPosition = FrontRightWheel.transform.position - FrontRightWheel.transform.up * FrontRightWheel.suspensionDistance;
		}
		FR.transform.position = wheelPosition;

		if (Physics.Raycast(RearRightWheel.transform.position, -RearRightWheel.transform.up, out hit, RearRightWheel.radius + RearRightWheel.suspensionDistance))
		{
			wheelPosition = hit.point + RearRightWheel.transform.up * RearRightWheel.radius;
		}
		else
		{
			wheelPosition = RearRightWheel.transform.position - RearRightWheel.transform.up * RearRightWheel.suspensionDistance;
		}

		RR.transform.position = wheelPosition;
	}
	/// <summary>
	/// Called every frame; each branch rewrites motor and brake torque on all four wheels, so
	/// nothing set in an earlier frame carries over.
	/// </summary>
	public void moveCar()//Drive forword, Reverse, Braking, Accelaration
	{

		if (forCheck || Input.GetKey("up"))
		{
			// Overwritten by the steering code later in the same frame before it is read.
			speedFactor = GetComponent<Rigidbody>().velocity.magnitude / (topSpeed);
			speedFactor *= 3.2f;
			// Signed wheel speed from rpm; a negative value means the car is still rolling
			// backwards. With radius 0.5 and rpm 100 it gives 6*0.5*100*60/1000 = 18.
			currentSpeed = 6 * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
			currentSpeed = Mathf.Round(currentSpeed);
			// Rigidbody speed in km/h (m/s times 3.6), compared against topSpeed and read by
			// gethited.
			speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

			if (speed <= topSpeed)
			{

				// Pressing forward while rolling backwards brakes first, and drive torque is only
				// applied once the wheels stop turning backwards.
				if (currentSpeed < 0)
				{

					RearLeftWheel.brakeTorque = brakeTroque;    // brake force applied to each wheels 
					RearRightWheel.brakeTorque = brakeTroque;
					FrontLeftWheel.brakeTorque = brakeTroque;
					FrontRightWheel.brakeTorque = brakeTroque;
					RearLeftWheel.motorTorque = 0f;
					RearRightWheel.motorTorque = 0f;
					FrontLeftWheel.motorTorque = 0f;
					FrontRightWheel.motorTorque = 0f;
				}
				else
				{
					RearLeftWheel.brakeTorque = 0;
					RearRightWheel.brakeTorque = 0;
					FrontLeftWheel.brakeTorque = 0;
					FrontRightWheel.brakeTorque = 0;

					RearLeftWheel.motorTorque = maxTroque;      //force applied to all wheels for moving the car
					RearRightWheel.motorTorque = maxTroque;
					FrontLeftWheel.motorTorque = maxTroque;
					FrontRightWheel.motorTorque = maxTroque;
					// The push is along the car's local right axis, so the model's forward must
					// face that way.
					rb.AddForce(transform.right * maxTroque);   //forcw applied to rigidbody
				}

			}

			else
			{
				// Past topSpeed the motor is cut and the coasting brake is applied until the speed
				// drops again.
				RearLeftWheel.motorTorque = 0f;
				RearRightWheel.motorTorque = 0f;
				FrontLeftWheel.motorTorque = 0f;
				FrontRightWheel.motorTorque = 0f;
				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
				FrontLeftWheel.brakeTorque = decellarationSpeed;
				FrontRightWheel.brakeTorque = decellarationSpeed;
			}
		}


		else if (revCheck || Input.GetKey("down"))
		{
			currentSpeed = 6 * RearLeftWheel.radius * RearLeftWheel.rpm * 60 / 1000;
			currentSpeed = Mathf.Round(currentSpeed);

			speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

			if (speed <= topSpeed)
			{

				// Mirrors forward: reverse is only applied after forward rolling has been braked
				// out.
				if (currentSpeed > 0)
				{
					RearLeftWheel.brakeTorque = brakeTroque;       // braking force applied to wheel
					RearRightWheel.brakeTorque = brakeTroque;
					FrontLeftWheel.brakeTorque = brakeTroque;
					FrontRightWheel.brakeTorque = brakeTroque;
					RearLeftWheel.motorTorque = 0f;
					RearRightWheel.motorTorque = 0f;
					FrontLeftWheel.motorTorque = 0f;
					FrontRightWheel.motorTorque = 0f;
				}
				else
				{
					RearLeftWheel.brakeTorque = 0;                  // reverse force applied to wheel
					RearRightWheel.brakeTorque = 0;
					FrontLeftWheel.brakeTorque = 0;
					FrontRightWheel.brakeTorque = 0;
					RearLeftWheel.motorTorque = revMaxTroque * -1;
					RearRightWheel.motorTorque = revMaxTroque * -1;
					FrontLeftWheel.motorTorque = revMaxTroque * -1;
					FrontRightWheel.motorTorque = revMaxTroque * -1;
					// The reverse push runs back along the same axis as forward.
					rb.AddForce(transform.right * (revMaxTroque * -1));
				}

			}
			else
			{
				RearLeftWheel.motorTorque = 0f;
				RearRightWheel.motorTorque = 0f;
				FrontLeftWheel.motorTorque = 0f;                   
				FrontRightWheel.motorTorque = 0f;
				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
				FrontLeftWheel.brakeTorque = decellarationSpeed;
				FrontRightWheel.brakeTorque = decellarationSpeed;
			}
		}
		else
		{
			// Coasting still refreshes speed so the park check sees the car come to rest.
			speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

			RearLeftWheel.motorTorque = 0f;
			RearRightWheel.motorTorque = 0f;
			FrontLeftWheel.motorTorque = 0f;                   
			FrontRightWheel.motorTorque = 0f;
			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque = decellarationSpeed;
			FrontLeftWheel.brakeTorque = decellarationSpeed;
			FrontRightWheel.brakeTorque = decellarationSpeed;
		}

		// A missing key reads as 0, which selects the swipe steering branch.
		int controller = PlayerPrefs.GetInt("Controller");  
		if (controller == 1)  //1 is for Arrow, 2 is for Accelerometer, 0 is for Mobile Controller
		{
			if (leftCheckB || Input.GetKey("left")) //leftCheckB is callled whe left button is pressed, we need to do this way because, it will be 
			{                               //simple to handle keyboard and onscreen controller.

				speedFactor = GetComponent<Rigidbody>().velocity.magnitude / (topSpeed);
				// The factor goes beyond 1 at about 36% of topSpeed; Lerp clamps it, so steering
				// then stays at highspeedsteer. At half speed: 0.5*2.8 = 1.4, giving 5 degrees.
				speedFactor *= 2.8f;
				currentsteer =  Mathf.Lerp(lowspeedSteer, highspeedsteer, speedFactor);

				FrontLeftWheel.steerAngle = currentsteer * -1;
				FrontRightWheel.steerAngle = currentsteer * -1;
			}
			else if (rightCheckB || Input.GetKey("right"))  //rightCheckB is callled whe right button is pressed
			{

				speedFactor = GetComponent<Rigidbody>().velocity.magnitude / (topSpeed);
				speedFactor *= 2.8f;
				currentsteer = Mathf.Lerp(lowspeedSteer, highspeedsteer, speedFactor);
				FrontLeftWheel.steerAngle = currentsteer * 1;
				FrontRightWheel.steerAngle = currentsteer * 1;
			}
			else
			{
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
			}
		}

		else if (controller == 2)
		{
			float tilt = Input.acceleration.x;
			// Applies last frame's tilt value, so steering lags one frame behind the
			// accelerometer.
			FrontLeftWheel.steerAngle = currentsteer;
			FrontRightWheel.steerAngle = currentsteer;
			currentsteer = tilt * tiltangle;

		}
		else if (controller == 0)
		{
			// The swipe branch never computes currentsteer; it only applies a value another
			// component has written, and resets it to 0 when neither swipe is active.
			if (leftCheck)
			{
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude / (topSpeed);
				currentsteer1 = currentsteer;
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			}
			else if (rightCheck)
			{

				speedFactor = GetComponent<Rigidbody>().velocity.magnitude / (topSpeed);
				currentsteer1 = currentsteer;
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			}
			else
			{
				FrontLeftWheel.steerAngle = 0f;
				FrontRightWheel.steerAngle = 0f;
				currentsteer = 0f;
			}
		}
		// Runs after the branches above, so the handbrake adds to the rear wheels whatever they
		// set this frame.
		if (brake)
		{
			RearLeftWheel.brakeTorque = brakeTroque;    //Brake Function
			RearRightWheel.brakeTorque = brakeTroque;
		}
	}



	public void touchDownForword()
	{
		forCheck = true;
		Drive = true;
		Back = false;
		BackToDrive = false;

	}
	public void touchUpForword()        //switch if usr picks up the finger from controller
	{
		forCheck = false;
		BackToDrive = false;
		Back = false;
		Drive = false;
	}

	public void touchDownBack()
	{
		revCheck = true;
		Drive = false;
		Back = true;
		BackToDrive = false;
	}
	/// <summary>
	/// Releasing reverse sets BackToDrive so the animator plays the change back to driving.
	/// </summary>
	public void touchUpBack()
	{
		revCheck = false;
		Drive = false;
		Back = false;
		BackToDrive = true;
	}

	public void touchDownLeft()
	{
		leftCheckB = true;
	}
	public void touchUpLeft()
	{
		leftCheckB = false;
	}

	public void touchDownRight()
	{
		rightCheckB = true;
	}
	public void touchUpRight()
	{
		rightCheckB = false;
	}



	/// <summary>
	/// Starts parking only when the speed rounds down to 0 and all four wheels touch colliders
	/// tagged "Parking". Any motion cancels it and clears the progress bar.
	/// </summary>
	void gethited()
	{
		if ((int)speed == 0)
		{
			if (FrontLeftWheel.GetGroundHit(out WheelHitFL)
				&& FrontRightWheel.GetGroundHit(out WheelHitFR)
				&& RearLeftWheel.GetGroundHit(out WheelHitRL)
				&& RearRightWheel.GetGroundHit(out WheelHitRR))
				if (WheelHitFL.collider.gameObject.tag == "Parking"
					&& WheelHitFR.collider.gameObject.tag == "Parking"
					&& WheelHitRL.collider.gameObject.tag == "Parking"
					&& WheelHitRR.collider.gameObject.tag == "Parking"
					&& hited == true)
			{
				Debug.Log("Park");
				GameObject foo = GameObject.Find("MainCamera");
				CarParking CP = foo.GetComponent<CarParking>();
				CP.park = true;
				CP.parkingbarshow.SetActive(true);
				// hited stops the same stop from restarting the timer every frame until the car
				// moves again.
				hited = false;
			}


		}
		else
		{
			GameObject foo = GameObject.Find("MainCamera");
			CarParking CP = foo.GetComponent<CarParking>();
			CP.park = false;
			CP.parkingbarshow.SetActive(false);
			CP.health = 0;
			CP.b = 0;
			hited = true;
			// The name must match the string used in StartCoroutine in CarParking, or the timer
			// keeps running.
			CP.StopCoroutine("ptimer");

		}
	}

	public void breakCar()
	{
		RearLeftWheel.brakeTorque = 25000;              // full brake applied to all wheels
		RearRightWheel.brakeTorque = 25000;
		FrontLeftWheel.brakeTorque = 25000;
		FrontRightWheel.brakeTorque = 25000;
	}

	public void AnimaTionPlay()   //animation only applied to forward and back
	{
		// Only cars 0 and 2 drive the animator; other cars may have no santa assigned.
		if (PlayerPrefs.GetInt("MyCar") == 0 || PlayerPrefs.GetInt("MyCar") == 2) 
		{
			if (Drive)
			{
				santa.SetInteger("back", 0);
				santa.SetInteger("backtodrive", 0);
				santa.SetInteger("drive", 1);
			}
			else if (Back)
			{
				santa.SetInteger("drive", 0);
				santa.SetInteger("backtodrive", 0);
				santa.SetInteger("back", 1);
			}
			else if (BackToDrive)
			{
				santa.SetInteger("drive", 0);
				santa.SetInteger("backtodrive", 1);
				santa.SetInteger("back", 0);
			}
			else
			{
				santa.SetInteger("drive", 0);
				santa.SetInteger("backtodrive", 0);
				santa.SetInteger("back", 0);
			}
		}
	}
	/// <summary>
	/// Moves the car to the nearest path point; with an empty path closestTransform keeps its old
	/// value, which may be null.
	/// </summary>
	public void ResetCar() //car rest into road point if you overturn the car
	{
		float Distance = 1e09f;
		Vector3 Position = transform.position;
		foreach (Transform t in path)
		{
			float Current = Vector3.Distance(Position, t.position);
			if (Current < Distance)
			{
				Distance = Current;
				closestTransform = t;
			}
		}
		transform.position = closestTransform.position;
		transform.rotation = closestTransform.rotation;
		// Angular velocity is left as it is.
		transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	/// <summary>
	/// Each hit on one of these tags takes one step of life; the hit is handled by CarLife in its
	/// next Update.
	/// </summary>
	private void OnCollisionEnter(Collision other) //if collision happens then life will be decreased
	{
		if (other.gameObject.tag == "Lamp")
		{
			GameObject foo = GameObject.Find("MainCamera");
			CarLife CL = foo.GetComponent<CarLife>();
			CL.i = true;
		}
		else if (other.gameObject.tag == "Building")
		{
			GameObject foo = GameObject.Find("MainCamera");
			CarLife CL = foo.GetComponent<CarLife>();
			CL.i = true;
		}
		else if (other.gameObject.tag == "AICar")
		{
			GameObject foo = GameObject.Find("MainCamera");
			CarLife CL = foo.GetComponent<CarLife>();
			CL.i = true;

		}
	}
	public GameObject FireWorks;
	CarCamera jsScript;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Particle")
		{
			// Destroyed at once so the same checkpoint cannot be counted twice.
			Destroy(other.gameObject);
			count++;
			GameObject foo = GameObject.Find("MainCamera");
			PlayArea PA = foo.GetComponent<PlayArea>();
			PA.CollectedPoints.text = count.ToString("00");
			PA.CheckPointCollected.Play("CollectedPoints");

			GameObject forSound = GameObject.Find("forSound");
			BGSound bs = forSound.GetComponent<BGSound>();
			bs.PointCollect();
			Level level = foo.GetComponent<Level>();
			level.ShowNextPoint();

		}
	}
}

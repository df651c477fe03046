using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: just the objects and references the scripts look up or are handed,
/// with the values the Inspector would hold. Art is a blank placeholder (a named Texture).
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Level1", Level1);
	}

	static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.SetParent(parent);
		return g;
	}

	static GameObject Box(string name, string tag, Vector3 position, Vector3 size, Transform parent = null)
	{
		GameObject g = Make(name, parent, tag);
		g.AddComponent<Collider>();
		g.transform.position = position;
		g.transform.localScale = size;
		return g;
	}

	static void Splash()
	{
		GameObject forSound = Make("forSound");
		BGSound bg = forSound.AddComponent<BGSound>();
		foreach (FieldInfo f in typeof(BGSound).GetFields())
			if (f.FieldType == typeof(AudioSource))
				f.SetValue(bg, Make(f.Name, forSound.transform).AddComponent<AudioSource>());
	}

	static void Loading()
	{
		Make("Add").AddComponent<GoogleMobileAdsDemoScript>();
		Make("Loading").AddComponent<Loading>();
	}

	static void Level1()
	{
		Make("Add").AddComponent<GoogleMobileAdsDemoScript>();

		// HUD, sized to the screen.
		GameObject hud = Make("Canvas");
		hud.AddComponent<Canvas>();
		RectTransform screen = hud.AddComponent<RectTransform>();
		GameObject background = Make("Background", hud.transform);
		background.AddComponent<RectTransform>();
		background.AddComponent<RawImage>();
		background.AddComponent<BGScale>().parentsize = screen;

		GameObject cam = Make("MainCamera");
		cam.AddComponent<Camera>();
		Level level = cam.AddComponent<Level>();
		PlayArea area = cam.AddComponent<PlayArea>();
		Timer timer = cam.AddComponent<Timer>();
		cam.AddComponent<GameOver>();
		CarLife life = cam.AddComponent<CarLife>();
		CarParking parking = cam.AddComponent<CarParking>();
		cam.AddComponent<CarCamera>().distance = 1.5f;

		area.Pause = Dialog("Pause", hud);
		area.LevelFailedAlert = Dialog("LevelFailed", hud);
		area.LevelCompletedAlert = Dialog("LevelCompleted", hud);
		area.RateAlert = Dialog("Rate", hud);
		area.MusicCheck = Image("MusicCheck", hud);
		area.MusciOn_OFf = Image("MusicOnOff", hud);
		area.MusicOnoff = new[] { new Texture("MusicOff"), new Texture("MusicOn") };
		area.LevelNoLevelFailed = Image("LevelNoFailed", hud);
		area.LevelNoLevelCompleted = Image("LevelNoCompleted", hud);
		area.LevelChangeNo = new Texture[25];
		for (int k = 0; k < 25; k++) area.LevelChangeNo[k] = new Texture("Level" + (k + 1));
		area.targetTime = Label("TargetTime", hud);
		area.BestTime = Label("BestTime", hud);
		area.Highscore = Label("HighScore", hud);
		area.CollectedPoints = Label("CollectedPoints", hud);
		area.CollectedPoints.text = "00";
		level.checkPoints = Label("CheckPoints", hud);
		timer.timeText = Label("Time", hud);
		area.Wheel = Image("Wheel", hud);
		area.Wheel.gameObject.AddComponent<RectTransform>();
		area.Wheel.gameObject.AddComponent<SteeringWheel>();
		BTScale wheelSize = area.Wheel.gameObject.AddComponent<BTScale>();
		wheelSize.parentsize = screen;
		wheelSize.realwidth = wheelSize.realheight = 200;
		area.Left = Image("Left", hud);
		area.Right = Image("Right", hud);
		area.Crashed = Image("Crashed", hud);
		area.TimesUp = Image("TimesUp", hud);
		area.CheckPointCollected = Make("CheckPointCollected", hud.transform).AddComponent<Animation>();
		life.life = Make("LifeBar", hud.transform).AddComponent<Scrollbar>();
		parking.parkingbarshow = Make("ParkingBar", hud.transform);
		parking.parkingbar = parking.parkingbarshow.AddComponent<Scrollbar>();

		// Road points for ResetCar, on the road.
		Box("Road", "Untagged", new Vector3(0, -3.5f, 0), new Vector3(100, 1, 100));
		GameObject resetPoint = Make("ResetPoint");
		resetPoint.transform.position = new Vector3(-10, -2.4f, 10);
		Vector3[] roadPoints = { new Vector3(-20, -2.4f, 0), new Vector3(0, -2.4f, 0), new Vector3(20, -2.4f, 0), new Vector3(10, -2.4f, -15) };
		for (int k = 0; k < roadPoints.Length; k++)
			Make("RoadPoint" + (k + 1), resetPoint.transform).transform.position = roadPoints[k];

		// The player's cars, inactive until Level.Start activates the chosen one. They drive
		// along their local right axis; car 2 is small enough for its own bay.
		area.UserCar = new GameObject[3];
		level.UserCar = new Transform[3];
		for (int k = 0; k < 3; k++)
		{
			float x = k == 2 ? 0.08f : 0.5f, z = k == 2 ? 0.08f : 0.3f;
			GameObject car = Box("Car" + k, "UserCar", Vector3.zero, new Vector3(2 * x, 0.5f, 2 * z));
			car.SetActive(false);
			car.AddComponent<Rigidbody>();
			CarDriver driver = car.AddComponent<CarDriver>();
			driver.centerofMass1 = new Vector3(0, -0.3f, 0);
			driver.ResetPoint = resetPoint.transform;
			driver.CollectedPoints = area.CollectedPoints;
			driver.FrontLeftWheel = Wheel(car, "FrontLeftWheel", new Vector3(x, 0, z));
			driver.FrontRightWheel = Wheel(car, "FrontRightWheel", new Vector3(x, 0, -z));
			driver.RearLeftWheel = Wheel(car, "RearLeftWheel", new Vector3(-x, 0, z));
			driver.RearRightWheel = Wheel(car, "RearRightWheel", new Vector3(-x, 0, -z));
			driver.FL = Make("MeshFL", car.transform).transform;
			driver.FR = Make("MeshFR", car.transform).transform;
			driver.RL = Make("MeshRL", car.transform).transform;
			driver.RR = Make("MeshRR", car.transform).transform;
			driver.FireWorks = Make("FireWorks", car.transform);
			if (k != 1)
				driver.santa = Make("Driver", car.transform).AddComponent<Animator>();
			area.UserCar[k] = car;
			level.UserCar[k] = car.transform;
		}

		// Each stage's checkpoints and bay, and the decorations.
		level.Level1 = new Transform[25];
		level.ParkPoints = new GameObject[25];
		for (int k = 0; k < 25; k++)
		{
			GameObject group = Make("Points" + (k + 1));
			for (int n = 0; n < 3; n++)
				Box("Particle System 1", "Particle", new Vector3(3 * k - 36, 0, 5 * n - 5), new Vector3(1, 1, 1), group.transform);
			level.Level1[k] = group.transform;
			level.ParkPoints[k] = Box("Park" + (k + 1), "Parking", new Vector3(3 * k - 36, -2.9f, -25), new Vector3(1.5f, 0.3f, 1.5f));
		}
		level.XmasDecoration = new GameObject[11];
		for (int k = 0; k < 11; k++)
			level.XmasDecoration[k] = Make("Decoration" + (k + 1));

		Box("Lamp", "Lamp", new Vector3(30, -2, 30), new Vector3(0.3f, 4, 0.3f));
		Box("Building", "Building", new Vector3(-30, 0, 30), new Vector3(8, 8, 8));

		// Traffic: a car that loops its waypoints.
		GameObject path = Make("AIPath");
		path.transform.position = new Vector3(-5, -2.4f, -8);
		Vector3[] waypoints = { new Vector3(5, -2.4f, -8), new Vector3(5, -2.4f, 5), new Vector3(-5, -2.4f, 5) };
		for (int k = 0; k < waypoints.Length; k++)
			Make("Waypoint" + (k + 1), path.transform).transform.position = waypoints[k];
		GameObject ai = Box("AICar", "AICar", new Vector3(-5, -2.4f, -12), new Vector3(1, 0.5f, 0.6f));
		AICar aiCar = ai.AddComponent<AICar>();
		aiCar.MyCarRB = ai.AddComponent<Rigidbody>();
		aiCar.pathGroup = path.transform;
		aiCar.SpeedDistance = 3;
		aiCar.ObjDistance = 1;
		aiCar.centerofMass1 = new Vector3(0, -0.3f, 0);
		aiCar.FrontLeftWheel = Wheel(ai, "FrontLeftWheel", new Vector3(0.4f, 0, 0.3f));
		aiCar.FrontRightWheel = Wheel(ai, "FrontRightWheel", new Vector3(0.4f, 0, -0.3f));
		aiCar.RearLeftWheel = Wheel(ai, "RearLeftWheel", new Vector3(-0.4f, 0, 0.3f));
		aiCar.RearRightWheel = Wheel(ai, "RearRightWheel", new Vector3(-0.4f, 0, -0.3f));

		// Within 2.5 of stage 1's start.
		GameObject boy = Make("Boy");
		boy.transform.position = new Vector3(-10.4f, -2.34f, 21);
		boy.AddComponent<Animation>();
		boy.AddComponent<Boy>();

		GameObject map = Make("MapCamera");
		MapCamera mapCamera = map.AddComponent<MapCamera>();
		mapCamera.MapCam = map.AddComponent<Camera>();
		mapCamera.MyWidth = 0.2f;
		mapCamera.XX = 0.78f;
		mapCamera.YY = 0.6f;
	}

	static Canvas Dialog(string name, GameObject hud) { return Make(name, hud.transform).AddComponent<Canvas>(); }
	static RawImage Image(string name, GameObject hud) { return Make(name, hud.transform).AddComponent<RawImage>(); }
	static Text Label(string name, GameObject hud) { return Make(name, hud.transform).AddComponent<Text>(); }

	// Turned so that the wheel rolls along the car's right axis.
	static WheelCollider Wheel(GameObject car, string name, Vector3 at)
	{
		GameObject g = Make(name, car.transform);
		g.transform.localPosition = at;
		g.transform.localRotation = Quaternion.Euler(0, 90, 0);
		WheelCollider w = g.AddComponent<WheelCollider>();
		w.radius = 0.35f;
		w.suspensionDistance = 0.2f;
		return w;
	}
}

// GameScene: the race. Four tracks share one rectangular loop: the cars start behind the finish
// line facing +Z, drive up the left straight, then right along the top, down the right straight
// and back along the bottom.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The index here is the same one that PlayerCar and game.Cars use, and index 1 is the car
	/// painted with textures rather than colours.
	/// </summary>
	static readonly string[] carNames = { "Nissan", "Ferrari", "Porsche" };
	/// <summary>
	/// The eight corners are visited in this order, and Track wraps from the last one, (20,0,-50),
	/// back to the first, (0,0,40), to close the loop.
	/// </summary>
	static readonly Vector3[] loop =
	{
		new Vector3(0, 0, 40), new Vector3(0, 0, 110), new Vector3(20, 0, 150), new Vector3(80, 0, 150),
		new Vector3(100, 0, 110), new Vector3(100, 0, -10), new Vector3(80, 0, -50), new Vector3(20, 0, -50),
	};

	/// <summary>
	/// Builds the race scene: four identical waypoint sets, the camera with the game scripts, three
	/// live AI cars, then the player cars, tracks and coin, which are turned into prefabs.
	/// </summary>
	static void GameScene()
	{
		var waypointContainers = new GameObject[4];
		for (int t = 0; t < 4; t++)
		{
			waypointContainers[t] = new GameObject("Waypoints" + (t + 1));
			waypointContainers[t].AddComponent<DrawWaypointGizmos_Script>();
			// Each set holds "Waypoint1" to "Waypoint8" in driving order.
			for (int w = 0; w < loop.Length; w++) Child(waypointContainers[t], "Waypoint" + (w + 1), loop[w]);
		}

		GameObject camera = MainCamera();
		GameScript game = camera.AddComponent<GameScript>();
		camera.AddComponent<SmoothFolow>();
		camera.AddComponent<LoadingScript>();
		camera.AddComponent<GameCenter>();
		camera.AddComponent<FPS>();
		camera.transform.position = new Vector3(0, 5, -30);

		// The AI cars stay live scene objects. The player cars and tracks go through Host.Prefab,
		// which removes their behaviours from the frame loop, so those copies get no Awake, Start
		// or Update.
		game.AICar1 = AICar(1, new Vector3(3, 0, -6), waypointContainers);
		game.AICar2 = AICar(2, new Vector3(-3, 0, -6), waypointContainers);
		game.AICar3 = AICar(3, new Vector3(-3, 0, -18), waypointContainers);
		game.waypointContainerArray = waypointContainers;
		game.Cars = new GameObject[3];
		for (int c = 0; c < 3; c++) game.Cars[c] = Host.Prefab(PlayerCar(c));
		// All four tracks give the player the same start position.
		game.CarPositions = new[] { new Vector3(3, 0, -12), new Vector3(3, 0, -12), new Vector3(3, 0, -12), new Vector3(3, 0, -12) };
		// Each count must equal the number of checkpoints Track creates for that track, because
		// the same array is passed to both.
		int[] checkPointCounts = { 4, 5, 6, 8 };
		game.tracks = new GameObject[4];
		for (int t = 0; t < 4; t++) game.tracks[t] = Host.Prefab(Track(t + 1, checkPointCounts[t]));
		game.CheckPointCount = checkPointCounts;
		// All four entries stay at the zero vector and angle 0.
		game.trackPositions = new Vector3[4];
		game.trackAngles = new float[4];
		game.coinPrefeb = Host.Prefab(Coin());
		game.skybox = new Material[4];
		for (int s = 0; s < 4; s++) game.skybox[s] = new Material { name = "sky " + (s + 1) };
		game.positionRewardArray = new float[] { 0, 1000, 500, 250, 100 };
		game.counterTextureArray_iPhone = Art("countdown", 5, 480, 320);
		game.counterTextureArray_iPad = Art("countdown", 5, 1024, 768);
		game.HighLightPosition_iPhone = new[] { 258, 198, 218, 238 };
		game.popupTexture = Art("popup", 600, 400);
		game.btnOk = Art("okay", 160, 60);
		game.btnCancel = Art("cancel", 160, 60);
		game.btnQuit_icon = Art("quit", 120, 60);
		game.btnRestart_icon = Art("restart", 120, 60);
	}

	static GameObject AICar(int number, Vector3 position, GameObject[] waypointContainers)
	{
		var car = new GameObject("AI_Car_" + number);
		car.transform.position = position;
		// The plain Collider is added before the wheel colliders, and Host.ColliderOf picks the
		// exact Collider type, so contacts reach the car through this one.
		car.AddComponent<Collider>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		AICar_Script script = car.AddComponent<AICar_Script>();
		// carId is zero-based: AI_Car_1 gets 0.
		script.carId = number - 1;
		script.speed = 1;
		script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		script.FrontLeftWheel = car.AddComponent<WheelCollider>();
		script.FrontRightWheel = car.AddComponent<WheelCollider>();
		script.waypointContainerArray = waypointContainers;
		// The cars start standing on the track.
		script.TouchinBottom = true;
		// The plate sits one unit above the car, has its own collider and points back to the car
		// body.
		GameObject plate = Child(car, "AI_Plate_" + number, new Vector3(0, 1, 0));
		plate.AddComponent<Collider>();
		plate.AddComponent<AI_CarPlate>().carBody = car;
		return car;
	}

	static GameObject PlayerCar(int index)
	{
		var car = new GameObject(carNames[index]);
		car.AddComponent<Collider>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		// Paint comes first because Renderer.material returns materials[0].
		car.AddComponent<Renderer>().materials = new[] { new Material { name = "paint" }, new Material { name = "glass" } };
		PlayerCar_Script player = car.AddComponent<PlayerCar_Script>();
		player.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f };
		player.rotateSpeed = 3f;
		player.leftArrow = Art("left arrow", 70, 70);
		player.rightArrow = Art("right arrow", 70, 70);
		player.btnNitro = Art("nitro", 50, 50);
		player.FrontLeftWheel = car.AddComponent<WheelCollider>();
		player.FrontRightWheel = car.AddComponent<WheelCollider>();
		var wheels = new GameObject[4];
		string[] wheelNames = { "WheelFL", "WheelFR", "WheelBL", "WheelBR" };
		for (int w = 0; w < 4; w++)
		{
			// For example, w=0 gives (-1,0,1.5) for WheelFL and w=3 gives (1,0,-1.5) for WheelBR.
			// Only the two front wheels get a collider to align with; the back wheels get null.
			wheels[w] = Child(car, wheelNames[w], new Vector3(w % 2 == 0 ? -1 : 1, 0, w < 2 ? 1.5f : -1.5f));
			wheels[w].AddComponent<WheelAlignment_Script>().CorrespondingCollider = w == 0 ? player.FrontLeftWheel : w == 1 ? player.FrontRightWheel : null;
		}
		player.WheelObjectFrontLeft = wheels[0];
		player.WheelObjectFrontRight = wheels[1];
		player.WheelObjectBackLeft = wheels[2];
		player.WheelObjectBackRight = wheels[3];
		Car sounds = car.AddComponent<Car>();
		sounds.carRunningAudioClip = Clip("engine");
		sounds.backgroundAudioClip = Clip("race music");
		sounds.wrongWayAlertAudioClip = Clip("wrong way alert");
		sounds.buttonClickAudioClip = Clip("button click");
		SpeedoMeterScript speedometer = car.AddComponent<SpeedoMeterScript>();
		speedometer.topSpeed = 140;
		speedometer.stopAngle = 20;
		speedometer.topSpeedAngle = 250;
		// Car 1 takes seven textures, "Ferrari paint 0" to "Ferrari paint 6"; the other cars take
		// seven colours.
		if (index == 1)
			car.AddComponent<CarTextureScriptCopy>().textures = Art(carNames[index] + " paint", 7, 256, 256);
		else
			car.AddComponent<CarTextureScript>().color = new[]
			{
				new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 0), new Color(0, 1, 0),
				new Color(1, 0.5f, 0.8f), new Color(0.5f, 0, 0.5f), new Color(0.7f, 0.3f, 0.1f),
			};
		car.AddComponent<WheelCollisionTest>();
		Child(car, "Plate", new Vector3(0, 1, 0)).AddComponent<Collider>();
		// The plate is looked up again by name to add CarPlate, so the child must keep the name
		// "Plate".
		car.transform.Find("Plate").gameObject.AddComponent<CarPlate>();
		Child(car, "CarBody", Vector3.zero).AddComponent<Collider>();
		return car;
	}

	/// <summary>A track with its checkpoints "1" to count spread over the loop, in driving order.</summary>
	static GameObject Track(int number, int checkPoints)
	{
		var track = new GameObject("Track" + number);
		for (int c = 1; c <= checkPoints; c++)
		{
			// This places checkpoints evenly along the loop. With 4 checkpoints, c=1 gives along
			// 1.6, which lies between corners 1 and 2 at (12,0,134); c=4 gives along 6.4, at
			// (56,0,-50). Because c never exceeds checkPoints, along stays below 8, and the modulo
			// joins corner 7 to corner 0.
			float along = (float)c / (checkPoints + 1) * loop.Length;
			int from = (int)along;
			Vector3 a = loop[from], b = loop[(from + 1) % loop.Length];
			GameObject checkPoint = Child(track, c.ToString(), a + (b - a) * (along - from));
			checkPoint.tag = "CheckPoint";
			// Each checkpoint faces along the segment it sits on.
			checkPoint.transform.rotation = Quaternion.LookRotation(b - a);
			checkPoint.AddComponent<Collider>();
		}
		// The finish line sits at the track origin, just ahead of the start positions at z -6 to
		// -18.
		GameObject finish = Child(track, "FinishLine", Vector3.zero);
		finish.AddComponent<Collider>();
		FinishLineScript finishLine = finish.AddComponent<FinishLineScript>();
		finishLine.lapTextBackground = Art("lap", 200, 60);
		finishLine.timeTextBackground = Art("time", 200, 60);
		// This trigger lies on the left straight, between the finish line and the first corner at
		// z 40.
		Child(track, "WrongWayTriggers", new Vector3(0, 0, 20)).AddComponent<Collider>();
		GameObject bottom = Child(track, "BottomSurface", Vector3.zero);
		bottom.AddComponent<Collider>();
		bottom.AddComponent<Renderer>().material = new Material { name = "ground" };
		bottom.AddComponent<BottomSurfaceScript>().textures = Art("ground", 4, 512, 512);
		// Both turn markers get the left and right arrow textures.
		foreach (var (name, position) in new[] { ("RightTurn", new Vector3(0, 0, 130)), ("LeftTurn", new Vector3(100, 0, -30)) })
		{
			GameObject turn = Child(track, name, position);
			turn.AddComponent<Collider>();
			ShowDirection direction = turn.AddComponent<ShowDirection>();
			direction.Left = Art("turn left", 60, 60);
			direction.Right = Art("turn right", 60, 60);
		}
		return track;
	}

	static GameObject Coin()
	{
		var coin = new GameObject("Coin");
		coin.AddComponent<Collider>();
		coin.AddComponent<CoinScript>();
		return coin;
	}
}

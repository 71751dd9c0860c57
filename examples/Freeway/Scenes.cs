// The host's part: builds the "Freeway" and "GameOver" scenes from the game's classes, with the
// inspector values set and blank art and sound. Units are world units; lanes are 2.25 apart.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	public static void Register(){
		Engine.levels["Freeway"] = FreewayScene;
		Engine.levels["GameOver"] = GameOverScene;
	}

	static void FreewayScene(){
		GameObject player = Make("Player", 0, -7);
		player.tag = "Player";
		Player p = Art(player.AddComponent<Player>());
		p.player = player.transform;
		player.AddComponent<Animator>();
		for(int i = 0; i < 4; i++)
			player.AddComponent<AudioSource>();
		Box(player, 0.6f, 0.8f, false);
		p.startGame = new[] { Make("StartGame01").AddComponent<GUITexture>(), Make("StartGame02").AddComponent<GUITexture>() };
		p.textInformation = Text("Information", null);
		p.Inveigh = Plain("Inveigh");
		p.ImpactHit = Impact();
		p.banner = Make("Banner").AddComponent<Banner>();
		p.playSound = true;
		p.timeFly = 0.5f;
		p.timeInveigh = 2;

		GameObject cam = Make("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		FollowCamera follow = cam.AddComponent<FollowCamera>();
		follow.player = player.transform;
		GameObject four = Road(4), six = Road(6);
		follow.background = new[] { four, six, four, six };
		follow.playSound = follow.playAllSounds = follow.instantiateAllCars = follow.instantiateAllBikes = follow.instantiateAllBirds = true;
		follow.timeDisplayBanner = 5;
		follow.timeIntervalBanner = 3;

		Box(Make("Bottom", 0, -8.5f), 40, 0.5f, false);
		Box(Make("StillPlayer", 0, -8), 40, 0.5f, true);
		Box(Make("Score", 0, -3.5f), 4, 0.1f, true);
		Text("ScoreText", null, "Score").gameObject.AddComponent<Score>();

		GameObject screen = Make("PauseScreen");
		Pause pause = Art(Make("Pause").AddComponent<Pause>());
		pause.gameObject.AddComponent<GUITexture>();
		pause.screen = screen;
		pause.score = Text("PauseScore", screen);
		pause.bestScore = Text("PauseBest", screen);
		screen.SetActive(false);

		Make("GameCenter").AddComponent<GameCenter>();
		Make("Splash").AddComponent<Splash>().splash = Make("SplashScreen");
		ScreenSize size = Make("ScreenSize").AddComponent<ScreenSize>();
		size.text = size.gameObject.AddComponent<GUIText>();
		GameObject sleeper = Make("Sleeper", 8, -6);
		sleeper.AddComponent<Animator>();
		sleeper.AddComponent<Sleep>().player = sleeper.transform;
	}

	// a street segment: lanes of cars, a crosswalk, killers at the lane ends, birds and a park
	static GameObject Road(int tracks){
		GameObject road = Make("Road" + tracks, 0, 0, null, true);
		InstantiatorRules rules = road.AddComponent<InstantiatorRules>();
		rules.totalTracks = tracks;
		rules.instatiatorCars = new[] { Lane("LaneL", "L", false), Lane("LaneR", "R", false), Lane("LanePhaseL", "L", true), Lane("LanePhaseR", "R", true) };
		road.AddComponent<Road>();

		float top = 2.25f * tracks - 3;
		foreach(float end in new[] { -27f, 27f })
			Box(Make("Killer", end, top / 2 - 2, road), 2, top + 4, false).gameObject.tag = "Killer";
		Box(Make("ScoreBonus", 0, top, road), 4, 0.2f, true);

		GameObject crosswalk = Make("Crosswalk", 0, -4.4f, road);
		crosswalk.AddComponent<SpriteRenderer>();
		Crosswalk c = Art(crosswalk.AddComponent<Crosswalk>());
		c.culvert = Plain("Culvert");
		InstantiatorBike bikes = Make("BikeWay", 0, 0, null, true).AddComponent<InstantiatorBike>();
		GameObject bike = Plain("Bike");
		bike.AddComponent<Biker>().speed = 4;
		bike.AddComponent<SpriteBike>();
		Box(bike, 1.2f, 0.6f, false);
		bikes.bikes = new[] { bike };
		bikes.instantiateBikes = true;
		bikes.orderLayer = 19;
		c.instantiator = new[] { Plain("SemiRoadL"), Plain("SemiRoadR"), bikes.gameObject };

		InstantiatorBird birds = Make("Birds", 4, top, road).AddComponent<InstantiatorBird>();
		birds.birds = new[] { Plain("Bird") };
		birds.instantiateBirds = true;

		GameObject plant = Plain("Plant");
		GameObject tree = Plain("Tree");
		Art(tree.AddComponent<Tree>());
		GameObject lady = Make("Lady", 0, 0, null, true);
		lady.AddComponent<Animator>();
		lady.AddComponent<Lady>().player = lady.transform;
		GameObject seat = Seat(Make("Seat", 0, 0, null, true), "L", lady, plant, tree);
		Seat(Make("ParkSeat", -9, top, road), "R", lady, plant, tree);
		ParkTree parkTree = Make("ParkTree", 9, top, road).AddComponent<ParkTree>();
		parkTree.plant = plant;
		parkTree.seat = seat;
		parkTree.side = "R";
		parkTree.instatiateDetail = true;
		ParkLight parkLight = Make("ParkLight", -13, top, road).AddComponent<ParkLight>();
		parkLight.plant = plant;
		parkLight.seat = seat;
		parkLight.instatiateDetail = true;
		ParkPlant parkPlant = Make("ParkPlant", 13, top, road).AddComponent<ParkPlant>();
		parkPlant.plant = plant;
		parkPlant.instatiateDetail = true;
		InstantiatorOrnaments ornaments = Make("Ornaments", -5, top, road).AddComponent<InstantiatorOrnaments>();
		ornaments.ornaments = new[] { plant, tree, seat, Plain("Trash") };
		ornaments.instantiateOrnaments = true;
		ornaments.sideSprite = "L";
		GameObject light = Make("StreetLight", 5, top, road);
		light.AddComponent<SpriteRenderer>();
		Art(light.AddComponent<Light>()).side = "R";
		return road;
	}

	// an Instantiator template whose cars start from side
	static GameObject Lane(string name, string side, bool phase){
		Instantiator lane = Make(name, 0, 0, null, true).AddComponent<Instantiator>();
		lane.cars = phase ? new[] { Car("Bus", side), Car("Motocycle", side) } : new[] { Car("Car01", side), Car("Car02", side), Car("Car03", side) };
		lane.instantiateCars = true;
		lane.speedFast = phase;
		return lane.gameObject;
	}

	// a car template: its sprite is child 0; the brake and horn triggers lie ahead of it
	static GameObject Car(string tag, string side){
		GameObject car = Make(tag + side, 0, 0, null, true);
		car.tag = tag;
		Cars c = Art(car.AddComponent<Cars>());
		c.player = car.transform;
		c.startSide = side;
		c.playSound = c.showAngryDriver = true;
		c.ImpactHit = Impact();
		c.angryDriver = Plain("AngryDriver");
		car.AddComponent<Animator>();
		car.AddComponent<AudioSource>();
		car.AddComponent<AudioSource>();
		Box(car, 2, 1, false);
		Make("Sprite", 0, 0, car).AddComponent<SpriteRenderer>();
		float ahead = side == "L" ? 1 : -1;
		Box(Make("Braked", 1.8f * ahead, 0, car), 1.5f, 0.8f, true).gameObject.AddComponent<Braked>();
		Box(Make((tag == "Motocycle" ? "Moto" : tag) + "DrunkDetect", 3.5f * ahead, 0, car), 2, 0.8f, true);
		return car;
	}

	static GameObject Seat(GameObject go, string side, GameObject lady, GameObject plant, GameObject tree){
		ParkSeat seat = go.AddComponent<ParkSeat>();
		seat.side = side;
		seat.lady = lady;
		seat.plant = plant;
		seat.tree = tree;
		return go;
	}

	static void GameOverScene(){
		GameObject drunk = Make("Drunk");
		drunk.AddComponent<Animator>();
		GameOver over = Art(Make("GameOver").AddComponent<GameOver>());
		over.player = drunk.transform;
		over.score = Text("GameOverScore", null, "Score");
		over.bestScore = Text("GameOverBest", null);
		over.playAgain = Make("PlayAgain").AddComponent<GUITexture>();
		over.playAgain.gameObject.AddComponent<PlayAgain>();
		Make("Ranking").AddComponent<Ranking>();
		Make("ShareScoreOnTwitter").AddComponent<ShareScoreOnTwitter>();
		Make("ShareScoreOnFacebook").AddComponent<ShareScoreOnFacebook>();
	}

	// an object at x, y under parent; a prefab is a template kept out of the scene
	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool prefab = false){
		GameObject go = prefab ? GameObject.Prefab(name) : new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if(parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	// a template with a sprite and nothing else
	static GameObject Plain(string name){
		GameObject go = Make(name, 0, 0, null, true);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject Impact(){
		GameObject impact = Make("ImpactHit", 0, 0, null, true);
		impact.AddComponent<ImpactObject>();
		impact.AddComponent<AudioSource>();
		return impact;
	}

	static Collider2D Box(GameObject go, float width, float height, bool trigger){
		Collider2D box = go.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static GUIText Text(string name, GameObject parent, string tag = "Untagged"){
		GameObject go = Make(name, 0, 0, parent);
		go.tag = tag;
		return go.AddComponent<GUIText>();
	}

	// blank art and sound in every empty field of those kinds, four to an array
	static T Art<T>(T c) where T : Component {
		foreach(FieldInfo f in c.GetType().GetFields()){
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if(f.GetValue(c) != null || !(typeof(AudioClip).IsAssignableFrom(t) || typeof(Sprite).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t)))
				continue;
			if(f.FieldType.IsArray){
				Array blanks = Array.CreateInstance(t, 4);
				for(int i = 0; i < 4; i++)
					blanks.SetValue(Blank(t, f.Name + i), i);
				f.SetValue(c, blanks);
			}else
				f.SetValue(c, Blank(t, f.Name));
		}
		return c;
	}

	static UnityEngine.Object Blank(Type t, string name){
		UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(t);
		blank.name = name;
		return blank;
	}
}

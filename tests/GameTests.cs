/*
 * Checks the game end to end: each test loads the scenes through Play with a seed, advances the
 * Engine by whole frames or seconds, feeds input through Input.SetAxis or Game.Do, and then reads
 * scene objects, static fields, PlayerPrefs and the console text caught in Play.screen. Statics
 * such as Score.scorePoint, Cars.hit and PlayerPrefs outlive one scene, so Play.Load resets the
 * hit flags, the bike-way flag and the time scale before loading. Camera flags are changed after
 * Play.Load but before the first Engine.Step, because Start runs on the next frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, run through the example's scenes.
public class GameTests {

	[Fact]
	public void Splash(){
		// The splash and the pref are checked on both sides of the switch: still up with 0 at 2.9
		// s, gone with 1 by 3.1 s.
		Play.Load();
		Engine.Run(2.9f);
		Assert.NotNull(GameObject.Find("SplashScreen"));
		Assert.Equal(0, PlayerPrefs.GetInt("ReleaseBackgroundSound"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("SplashScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ReleaseBackgroundSound"));
	}

	[Fact]
	public void StartARun(){
		Play.Load();
		// One frame is enough for the first-frame setup: the phase prefs, exactly one road clone
		// placed at y 0 and the camera's start offset of 5.8.
		Engine.Step();
		Assert.Equal(20, PlayerPrefs.GetInt("PointsPhase01"));
		Assert.Equal(520, PlayerPrefs.GetInt("PointsPhaseLoop"));
		Assert.InRange(PlayerPrefs.GetFloat("SpeedFast"), 8, 12);
		Assert.Equal(1, PlayerPrefs.GetInt("InstantiateAllCars"));
		Road road = Assert.Single(Play.All<Road>());
		Assert.Equal("Road6(Clone)", road.gameObject.name);
		Assert.Equal(0, road.transform.position.y);
		Assert.Equal(5.8f, Play.Camera.startMoveCamera);
	}

	[Fact]
	public void EndlessStreet(){
		Play.Load();
		Play.NoTraffic();
		Engine.Step();
		int range = PlayerPrefs.GetInt("MyRange");
		List<int> crosswalks = new List<int>();
		Input.SetAxis("Vertical", 1);
		// Collects each new CrosswalkNumber as the player walks; a value equal to the last one,
		// including a first 0 against the empty list's default 0, is skipped.
		Assert.True(Play.Until(() => {
			int n = PlayerPrefs.GetInt("CrosswalkNumber");
			if(n != crosswalks.LastOrDefault())
				crosswalks.Add(n);
			return n == range;
		}, 30));
		Engine.Step();
		// Numbering starts at 2 and climbs by one to MyRange: with MyRange 5 the list must be 2,
		// 3, 4, 5, which is Enumerable.Range(2, 4).
		Assert.Equal(Enumerable.Range(2, range - 1), crosswalks);
		Assert.Equal(2, Play.All(g => g.name == "BikeWay(Clone)" && g.transform.parent.parent.position.y == FollowCamera.newRoad.y).Count);
		// Passing the last crosswalk raises MyRange by 3 to 5, drops the first road at y 0 and
		// moves Bottom up, with StillPlayer kept 0.65 above it.
		Assert.InRange(PlayerPrefs.GetInt("MyRange"), range + 3, range + 5);
		Assert.DoesNotContain(Play.All<Road>(), r => r.transform.position.y == 0);
		float bottom = GameObject.Find("Bottom").transform.position.y;
		Assert.True(bottom > 0);
		Assert.Equal(bottom + 0.65f, GameObject.Find("StillPlayer").transform.position.y, 3);
	}

	[Fact]
	public void CrosswalkDressing(){
		foreach(bool bikeWay in new[] { false, true }){
			Play.Load();
			// Set between Load and the first Step so the crosswalk's Start already sees the
			// bike-way choice.
			FollowCamera.bikeWayTime = bikeWay;
			Engine.Step();
			Crosswalk crosswalk = Play.Get<Crosswalk>("Crosswalk");
			Vector3 at = crosswalk.transform.position;
			List<GameObject> children = Play.All(g => g.transform.parent == crosswalk.transform);
			Assert.Equal(new[] { at.y + 1.29f, at.y - 1.29f }, children.Where(c => c.name == "Culvert(Clone)").Select(c => c.transform.position.y));
			// Sprite 2 marks a bike way; otherwise sprite 0 is used in phase "RJ" and sprite 1 in
			// any other phase.
			Assert.Same(crosswalk.crosswalk[bikeWay ? 2 : FollowCamera.phase == "RJ" ? 0 : 1], crosswalk.GetComponent<SpriteRenderer>().sprite);
			// The non-culvert children, sorted left to right, are either two bike spawners
			// (sideBike "L", then null) or the left and right half roads.
			IEnumerable<GameObject> others = children.Where(c => c.name != "Culvert(Clone)").OrderBy(c => c.transform.position.x);
			if(bikeWay)
				Assert.Equal(new[] { "L", null }, others.Select(c => c.GetComponent<InstantiatorBike>().sideBike));
			else
				Assert.Equal(new[] { "SemiRoadL(Clone)", "SemiRoadR(Clone)" }, others.Select(c => c.name));
		}
	}

	[Fact]
	public void LanePatterns(){
		Play.Load();
		Engine.Step();
		List<Instantiator> lanes = Play.Lanes();
		// Six lanes from bottom to top, with sorting orders falling from 18 to 13 and y rising by
		// 2.25 from -2.25; the first road has no phase prefab.
		Assert.Equal(new[] { 18, 17, 16, 15, 14, 13 }, lanes.Select(l => l.orderLayer));
		Assert.Equal(new[] { -2.25f, 0, 2.25f, 4.5f, 6.75f, 9 }, lanes.Select(l => l.transform.position.y));
		Assert.DoesNotContain(lanes, l => l.gameObject.name.Contains("Phase"));
	}

	[Fact]
	public void CarSpawning(){
		Play.Load();
		HashSet<Instantiator> spawned = new HashSet<Instantiator>();
		Assert.True(Play.Until(() => {
			foreach(Cars car in Play.All<Cars>()){
				Instantiator lane = car.transform.parent.gameObject.GetComponent<Instantiator>();
				// Each car's first child must draw at its lane's orderLayer, so cars on higher
				// lanes sort behind lower ones.
				Assert.Equal(lane.orderLayer, car.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder);
				spawned.Add(lane);
			}
			// Passes once every one of the six lanes has spawned at least one car within 14 s.
			return spawned.Count == 6;
		}, 14));
	}

	[Fact]
	public void CarDriving(){
		Play.Load();
		// Waits for two cars driving from the same side so one can be placed ahead of the other.
		Assert.True(Play.Until(() => Play.All<Cars>().GroupBy(c => c.startSide).Any(g => g.Count() > 1), 15));
		Cars[] pair = Play.All<Cars>().GroupBy(c => c.startSide).First(g => g.Count() > 1).ToArray();
		Cars car = pair[0], ahead = pair[1];
		float side = car.startSide == "L" ? 1 : -1;
		float speed = car.speed;
		// The car's speed must differ from its base speed (SpeedFast or CurrentSpeedPhase) by a
		// multiple of 2: a base of 10 and a speed of 14 leave remainder 0.
		Assert.Equal(0, System.Math.IEEERemainder(speed - (car.speedCar ? PlayerPrefs.GetFloat("SpeedFast") : PlayerPrefs.GetFloat("CurrentSpeedPhase")), 2), 3);
		// Twenty units ahead leaves the road clear, so the car speeds up by 4 to 6 in half a
		// second and covers between its old and new speed times 0.5.
		ahead.transform.position = car.transform.position + new Vector3(20 * side, 0, 0);
		float x = car.transform.position.x;
		Engine.Run(0.5f);
		Assert.InRange(car.speed - speed, 4, 6);
		Assert.InRange((car.transform.position.x - x) * side, speed * 0.5f, car.speed * 0.5f);

		// At 2.4 units the Braked child reports a collision and copies the speed of the car in
		// front.
		ahead.transform.position = car.transform.position + new Vector3(2.4f * side, 0, 0);
		Engine.Step();
		Braked braked = car.GetComponentInChildren<Braked>();
		Assert.True(braked.collided);
		Assert.Equal(ahead.speed, braked.syncSpeed);
		// After asyncSpeed is set the synced speed moves off the original, and the following frame
		// moves the car by exactly syncSpeed times Engine.step.
		ahead.asyncSpeed = true;
		Engine.Step();
		float sync = braked.syncSpeed;
		x = car.transform.position.x;
		Engine.Step();
		Assert.NotEqual(speed, sync);
		Assert.Equal(sync * Engine.step, (car.transform.position.x - x) * side, 3);

		Engine.Run(8);
		Assert.DoesNotContain(car.gameObject, Engine.Active());
	}

	[Fact]
	public void Bikes(){
		Play.Load();
		// Cars are switched off so the only traffic is bikes; MyRange 2 and the move to y 0.5
		// bring on the bike way.
		Play.Camera.instantiateAllCars = false;
		Engine.Step();
		PlayerPrefs.SetInt("MyRange", 2);
		Play.MovePlayer(0.5f);
		Assert.True(Play.Until(() => Play.All<Biker>().Count > 0, 5));
		Biker bike = Play.All<Biker>()[0];
		float x = bike.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(19, bike.GetComponent<SpriteRenderer>().sortingOrder);
		// A bike sorts at 19, above every car lane, and covers 2 units in 0.5 s, rightward when it
		// starts on side "L", else leftward.
		Assert.Equal(bike.bikeSide == "L" ? 2 : -2, bike.transform.position.x - x, 2);

		// Standing on the bike sets the static Biker.hitBike and ends the run with Game Over
		// within 5 s.
		Play.Player.position = bike.transform.position;
		Engine.Step();
		Assert.True(Biker.hitBike);
		Assert.True(Play.Until(() => GameObject.Find("GameOver") != null, 5));
	}

	[Fact]
	public void Birds(){
		Play.Load(3);
		Play.NoTraffic();
		Engine.Run(40);
		// Seed 3 with no traffic must leave between 10 and 14 bird clones after 40 s.
		Assert.InRange(Play.All(g => g.name == "Bird(Clone)").Count, 10, 14);
	}

	[Fact]
	public void Walking(){
		Play.Load();
		Play.NoTraffic();
		Input.SetAxis("Vertical", 1);
		Engine.Run(0.5f);
		// StartGame01 shows during the first half second and gives way to StartGame02 by 1.5 s,
		// while the player still waits at y -7.
		Assert.True(Play.Get<GUITexture>("StartGame01").enabled);
		Engine.Run(1);
		Assert.False(Play.Get<GUITexture>("StartGame01").enabled);
		Assert.True(Play.Get<GUITexture>("StartGame02").enabled);
		Assert.Equal(-7, Play.Player.position.y);
		Engine.Run(1);
		Assert.Equal(-4.5f, Play.Player.position.y, 1);
		Assert.True(Play.Get<Animator>("Player").GetBool("Walk"));
		Input.SetAxis("Vertical", -1);
		Engine.Run(0.2f);
		// Walking back for 0.2 s takes the player from about -4.5 to about -5.5 and switches the
		// animator to WalkBack.
		Assert.Equal(-5.5f, Play.Player.position.y, 1);
		Assert.True(Play.Get<Animator>("Player").GetBool("WalkBack"));
	}

	[Fact]
	public void ScoringAndPhases(){
		Play.Load();
		Play.NoTraffic();
		Input.SetAxis("Vertical", 1);
		// The first point comes once the Score object rises past -3.5, and it settles at -1.4.
		Assert.True(Play.Until(() => GameObject.Find("Score").transform.position.y > -3.5f, 4));
		Assert.Equal(1, Score.scorePoint);
		Assert.Equal(-1.4f, GameObject.Find("Score").transform.position.y, 3);
		// At 20 points the text, BestScore and the leaderboard post all update, and phase "1"
		// takes on SpeedPhase01.
		Assert.True(Play.Until(() => Score.scorePoint >= 20, 10));
		Assert.Equal("20", GameObject.FindGameObjectWithTag("Score").GetComponent<GUIText>().text);
		Assert.Equal(20, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal("Posted 20 on leaderboard YOUR_LEADERBOARD_ID", PlayerPrefs.GetString("SubmitScore"));
		Assert.Equal("1", PlayerPrefs.GetString("CurrentPhase"));
		Assert.Equal(PlayerPrefs.GetFloat("SpeedPhase01"), PlayerPrefs.GetFloat("CurrentSpeedPhase"));
		// From 48, adding 3 gives 51, which crosses the 50-point mark into phase "2".
		Score.scorePoint = 48;
		GameObject.FindGameObjectWithTag("Score").GetComponent<Score>().AddPoint(3);
		Assert.Equal("2", PlayerPrefs.GetString("CurrentPhase"));
	}

	[Fact]
	public void HitAndGameOver(){
		Play.Load();
		Input.SetAxis("Vertical", 1);
		// With traffic on, the player walks until a car hits them, for up to 30 s.
		Assert.True(Play.Until(() => Cars.hit, 30));
		Engine.Step();
		Assert.Single(Play.All(g => g.name == "ImpactHit(Clone)"));
		// The hitting car is taken as the one nearest Cars.carPosition by summed x and y distance;
		// only cars not tagged Motocycle or Car03 get an angry driver.
		Cars car = Play.All<Cars>().OrderBy(c => Mathf.Abs(c.transform.position.x - Cars.carPosition.x) + Mathf.Abs(c.transform.position.y - Cars.carPosition.y)).First();
		Assert.Equal(car.gameObject.tag != "Motocycle" && car.gameObject.tag != "Car03", Play.All(g => g.name == "AngryDriver(Clone)" && g.transform.parent == car.transform).Count == 1);
		float x = Play.Player.position.x;
		Engine.Run(0.4f);
		// The hit pushes the player 0.8 toward the car's travel: positive x when carSide is "L",
		// negative otherwise.
		Assert.Equal(Cars.carSide == "L" ? 0.8f : -0.8f, Play.Player.position.x - x, 1);
		Assert.True(Play.Until(() => GameObject.Find("Inveigh(Clone)") != null, 1));
		Assert.True(Play.Until(() => GameObject.Find("GameOver") != null, 3));
		// The banner is hidden and then destroyed before the GameOver level loads, and Cars.hit is
		// cleared.
		Assert.Contains("banner hidden\nbanner destroyed\n", Play.screen.ToString().Replace("\r", ""));
		Assert.Contains("level GameOver loaded", Play.screen.ToString());
		Assert.False(Cars.hit);
	}

	[Fact]
	public void HornsAndBrakes(){
		foreach(bool sound in new[] { true, false }){
			Play.Load();
			Play.Camera.playAllSounds = sound;
			Assert.True(Play.Until(() => Play.All<Cars>().Any(c => c.gameObject.tag == "Car01"), 20));
			Transform car = Play.All<Cars>().First(c => c.gameObject.tag == "Car01").transform;
			Player player = Play.Get<Player>("Player");
			// The horn is the player's fourth AudioSource; the car's third child starts the Car01
			// horn and its second child switches the clip to braking.
			AudioSource horn = player.GetComponents<AudioSource>()[3];
			Play.Player.position = car.GetChild(2).position;
			Engine.Step();
			// With playAllSounds off nothing plays and the clip stays null.
			Assert.Equal(sound, horn.isPlaying);
			Assert.Equal(sound ? player.soundHornCar01 : null, horn.clip);
			horn.Stop();
			Play.Player.position = car.GetChild(1).position;
			Engine.Step();
			Assert.Equal(sound ? player.soundCarBraked : null, horn.clip);
		}
	}

	[Fact]
	public void Pause(){
		Play.Load();
		Input.SetAxis("Vertical", 1);
		Engine.Run(2.5f);
		float y = Play.Player.position.y;
		// Pausing sets timeScale to 0, which zeroes deltaTime, so the player stays put for a whole
		// second; a second click restores 1 and walking resumes.
		Game.Do("click:Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("PauseScreen"));
		Assert.Contains("PauseScore: " + Score.scorePoint, Play.screen.ToString());
		Engine.Run(1);
		Assert.Equal(y, Play.Player.position.y);
		Game.Do("click:Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("PauseScreen"));
		Assert.True(Play.Player.position.y > y);
	}

	[Fact]
	public void GameOverScreen(){
		// ToGameOver walks into traffic until the GameOver level is up, so the scores shown come
		// from a real run.
		Play.ToGameOver();
		Assert.True(Play.Get<Animator>("Drunk").GetBool("Fight"));
		Assert.Equal(PlayerPrefs.GetInt("Score").ToString(), Play.Get<GUIText>("GameOverScore").text);
		Assert.Equal(PlayerPrefs.GetInt("BestScore").ToString(), Play.Get<GUIText>("GameOverBest").text);
		Assert.Equal(0, PlayerPrefs.GetInt("CrosswalkNumber"));
	}

	[Fact]
	public void PlayAgain(){
		Play.ToGameOver();
		Assert.NotEqual(0, Score.scorePoint);
		// Play again reloads the game scene with the score text and Score.scorePoint back at 0.
		Game.Do("click:PlayAgain");
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Equal("0", Play.Get<GUIText>("ScoreText").text);
		Assert.Equal(0, Score.scorePoint);
	}

	[Fact]
	public void Leaderboard(){
		Play.ToGameOver();
		Game.Do("click:Ranking");
		// Takes the last console line for the leaderboard; the part after its first colon is a
		// comma-separated list that must hold the best score.
		string board = Play.screen.ToString().Split('\n').Last(l => l.Contains("YOUR_LEADERBOARD_ID: "));
		Assert.Contains(PlayerPrefs.GetInt("BestScore").ToString(), board.Split(':')[1].Split(',').Select(s => s.Trim()));
	}

	[Fact]
	public void SignInAchievementsAndScores(){
		Play.Load();
		Engine.Step();
		// After the first frame the sign-in has put its user name line in SubmitScore.
		Assert.StartsWith("Username: ", PlayerPrefs.GetString("SubmitScore"));
		GameCenter center = Play.Get<GameCenter>("GameCenter");
		center.Achievement("walker", 50);
		Assert.Equal("Achievement walker reported successfully", PlayerPrefs.GetString("Achievement"));
		// Reports for one achievement add up: 3 then 2 show as "runner: 5".
		GameCenter.AddAchievement("runner", 3);
		GameCenter.AddAchievement("runner", 2);
		Assert.Equal("Achievement runner reported successfully", PlayerPrefs.GetString("Achievement"));
		center.SubmitScore("board", 42);
		Assert.Equal("Posted 42 on leaderboard board", PlayerPrefs.GetString("SubmitScore"));
		GameCenter.ShowAchievement();
		Assert.Contains("walker: 50", Play.screen.ToString());
		Assert.Contains("runner: 5", Play.screen.ToString());
	}

	[Fact]
	public void ShareOnTwitter(){
		Play.ToGameOver();
		Game.Do("click:ShareScoreOnTwitter");
		// The tweet text is escaped with + for spaces and %3F for the question mark, and the URL
		// parameter with %3A and %2F.
		Assert.Contains("open http://twitter.com/intent/tweet?text=I+just+got+" + PlayerPrefs.GetInt("BestScore") + "+score+friends!+Can+you+beat+it%3F&url=https%3A%2F%2F", Play.screen.ToString());
	}

	[Fact]
	public void ShareOnFacebook(){
		Play.ToGameOver();
		Game.Do("click:ShareScoreOnFacebook");
		Assert.Contains("open https://www.facebook.com/dialog/feed?app_id=", Play.screen.ToString());
		// The Facebook caption is expected with %20 for spaces.
		Assert.Contains("&caption=I%20just%20got%20" + PlayerPrefs.GetInt("BestScore") + "%20score%20friends!", Play.screen.ToString());
	}

	[Fact]
	public void ParkDressing(){
		// Seed 6 gives a road with park pieces to check.
		Play.Load(6);
		Engine.Step();
		foreach(ParkSeat seat in Play.All<ParkSeat>()){
			List<GameObject> dressing = Play.All(g => g.transform.parent == seat.transform && g.name != "Lady(Clone)");
			// Beside a seat, a tree stands alone 1.78 out on the seat's side (left for "L"), while
			// other dressing comes as a pair at -1.78 and 1.78.
			Assert.Equal(dressing[0].name == "Tree(Clone)" ? new[] { seat.side == "L" ? -1.78 : 1.78 } : new[] { -1.78, 1.78 }, dressing.Select(g => System.Math.Round(g.transform.position.x - seat.transform.position.x, 2)));
		}
		foreach(string name in new[] { "ParkTree", "ParkLight", "ParkPlant" }){
			Transform parent = GameObject.Find(name).transform;
			List<GameObject> children = Play.All(g => g.transform.parent == parent);
			Assert.NotEmpty(children);
			// Each park row's children sit 1.2 or 1.78 from their parent in x.
			Assert.All(children, c => Assert.Contains(System.Math.Round(Mathf.Abs(c.transform.position.x - parent.position.x), 2), new[] { 1.2, 1.78 }));
		}
		// ParkTree's rotation has a y component of 1, and Ornaments holds exactly one child.
		Assert.Equal(1, GameObject.Find("ParkTree").transform.rotation.y, 3);
		Assert.Single(Play.All(g => g.transform.parent == GameObject.Find("Ornaments").transform));
		Light light = Play.Get<Light>("StreetLight");
		Assert.Same(light.light[1], light.GetComponent<SpriteRenderer>().sprite);
		Tree tree = Play.All<Tree>()[0];
		Assert.Same(tree.tree[0], tree.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void PeopleOnTheSidewalk(){
		Play.Load();
		Engine.Step();
		Assert.NotEmpty(Play.All<Lady>());
		Assert.All(Play.All<Lady>(), lady => Assert.True(lady.GetComponent<Animator>().GetBool("Sew")));
		Assert.True(Play.Get<Animator>("Sleeper").GetBool("Sleep"));
	}

	[Fact]
	public void BannerAds(){
		Play.Load();
		Play.NoTraffic();
		Engine.Run(3);
		Assert.False(GoogleMobileAdsPlugin.bannerShown);
		Input.SetAxis("Vertical", 1);
		Assert.True(Play.Until(() => GoogleMobileAdsPlugin.bannerShown, 3));
		// The banner first shows only after the player walks, by which time they are at least 5.8
		// above Bottom.
		Assert.True(Play.Player.position.y >= GameObject.Find("Bottom").transform.position.y + 5.8f);

		Play.Load();
		Play.NoTraffic();
		// With timed banners on, 14 s of walking must show the banner, hide it and show it again.
		Play.Camera.activateTimeBanner = true;
		Input.SetAxis("Vertical", 1);
		Engine.Run(14);
		Assert.Contains("banner shown\nbanner hidden\nbanner shown\n", string.Join("\n", Play.screen.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("banner"))) + "\n");
	}

	[Fact]
	public void ScreenSize(){
		Play.Load();
		Engine.Step();
		// The size printed comes from the Screen defaults of 800 by 480.
		Assert.Contains("ScreenSize: 800x480", Play.screen.ToString());
	}
}

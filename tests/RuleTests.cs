/*
 * Pins down the numeric rules of single parts: score phases, lane patterns and spawner timing, car
 * crashes, tilt walking, the score bonus and the best score. Like GameTests it drives the scenes
 * through Play, but it often sets PlayerPrefs, positions or fields directly to force a case, then
 * steps the Engine just far enough for the part to react. Moving the player to y 1.125 and running
 * 0.04 s is used to bring on the next road, whose lanes Play.Lanes then returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the game rests on, part by part.
public class RuleTests {

	// Score

	[Fact]
	public void PhasesChangeAtEachPointsPhaseAndLoop(){
		Play.Load();
		Engine.Step();
		// A high BestScore stops the best-score path from reacting as points are added one at a
		// time.
		PlayerPrefs.SetInt("BestScore", 10000);
		Score score = GameObject.FindGameObjectWithTag("Score").GetComponent<Score>();
		string[] phase = new string[522];
		float[] speed = new float[522];
		for(int i = 1; i <= 521; i++){
			score.AddPoint(1);
			phase[i] = PlayerPrefs.GetString("CurrentPhase");
			speed[i] = PlayerPrefs.GetFloat("CurrentSpeedPhase");
		}
		int[] at = { 20, 50, 100, 150, 200, 250, 300, 320, 400, 500 };
		for(int k = 0; k < at.Length; k++){
			// Each threshold switches the phase: at 20, phase[19] is "0" and phase[20] is "1",
			// with speed SpeedPhase01.
			Assert.Equal(k.ToString(), phase[at[k] - 1]);
			Assert.Equal((k + 1).ToString(), phase[at[k]]);
			Assert.Equal(PlayerPrefs.GetFloat("SpeedPhase" + (k + 1).ToString("00")), speed[at[k]]);
		}
		// At 520 the loop mark sends the phase to "3" and moves PointsPhaseLoop to 1021 and
		// PointsPhase01 to 521, so point 521 restarts at phase "1".
		Assert.Equal("3", phase[520]);
		Assert.Equal(1021, PlayerPrefs.GetInt("PointsPhaseLoop"));
		Assert.Equal(521, PlayerPrefs.GetInt("PointsPhase01"));
		Assert.Equal("1", phase[521]);
	}

	// InstantiatorRules: the prefabs bottom to top past PointsPhase02, L and R base, l and r phase

	static readonly Dictionary<string, string> patterns = new Dictionary<string, string> {
		{ "1/4", "LLLl" }, { "1/6", "LLLLLl" }, { "2/4", "RRRr" }, { "2/6", "RRRRRr" },
		{ "3/4", "RRll" }, { "3/6", "RRrlLL" }, { "4/4", "LLrr" }, { "4/6", "LLlrRR" },
		{ "5/4", "LRLr" }, { "5/6", "LRLRLr" }, { "6/4", "RLRl" }, { "6/6", "RLRLRl" },
		{ "7/6", "LLrrLL" }, { "8/6", "RRllRR" } };

	[Fact]
	public void EachPatternPlacesItsLanesOrdersAndPhasePrefabs(){
		HashSet<string> seen = new HashSet<string>();
		// Even seeds test 4 tracks, odd seeds 6; seeds with seed % 4 of 0 or 1 use 20 points, else
		// 50. Seed 5 gives 6 tracks at 20 points; the 14 patterns times 2 point levels give 28
		// keys.
		for(int seed = 1; seen.Count < 28 && seed < 400; seed++){
			int tracks = seed % 2 == 0 ? 4 : 6, points = seed % 4 < 2 ? 20 : 50;
			Play.Load(seed);
			GameObject road = Play.Camera.background[tracks == 4 ? 0 : 1];
			// Every slot holds the same road so the next road has the chosen track count.
			Play.Camera.background = new[] { road, road, road, road };
			Engine.Step();
			CheckLanes(tracks, 0);
			PlayerPrefs.SetInt("CurrentPointsPhase", points);
			Play.MovePlayer(1.125f);
			Engine.Run(0.04f);
			seen.Add(CheckLanes(tracks, points));
		}
		Assert.Equal(28, seen.Count);
	}

	static string CheckLanes(int tracks, int points){
		List<Instantiator> lanes = Play.Lanes();
		string key = InstantiatorRules.instantiateSchema + "/" + tracks;
		// Phase prefabs appear at 50 points, or already at 20 for schemas 5 and 6; otherwise the
		// upper-case pattern is expected.
		bool phase = points >= 50 || points >= 20 && (key[0] == '5' || key[0] == '6');
		Assert.Equal(phase ? patterns[key] : patterns[key].ToUpper(), string.Concat(lanes.Select(l => {
			string name = l.gameObject.name;
			// The side letter is the character just before "(Clone)" at the end of the name.
			char side = name[name.Length - 8];
			return name.Contains("Phase") ? char.ToLower(side) : side;
		})));
		// Orders count down from 18: 4 tracks give 18, 17, 16, 15; lanes sit 2.25 apart from -2.25
		// below the road.
		Assert.Equal(Enumerable.Range(19 - tracks, tracks).Reverse(), lanes.Select(l => l.orderLayer));
		Assert.Equal(Enumerable.Range(0, tracks).Select(k => 2.25 * k - 2.25), lanes.Select(l => System.Math.Round(l.transform.position.y - FollowCamera.newRoad.y, 2)));
		return key + "/" + points;
	}

	// Instantiator

	static float Field(Instantiator lane, string name){
		// Reads a private float field by reflection; a field missing by that name makes GetField
		// return null and the call throw.
		return (float)typeof(Instantiator).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lane);
	}

	[Fact]
	public void SpawnersTakeStartAndDelayByPatternOrCoringaPhase(){
		HashSet<bool> kinds = new HashSet<bool>();
		for(int seed = 1; seed <= 8; seed++){
			Play.Load(seed);
			Engine.Step();
			List<Instantiator> lanes = Play.Lanes();
			float[] start = lanes.Select(l => Field(l, "startTime")).ToArray();
			for(int k = 1; k < start.Length; k++)
				Assert.NotEqual(start[k - 1] == 0, start[k] == 0);
			bool mixed = InstantiatorRules.instantiateSchema == 5 || InstantiatorRules.instantiateSchema == 6;
			kinds.Add(mixed);
			foreach(Instantiator lane in lanes){
				if(mixed)
					Assert.InRange(Field(lane, "timeDelay"), 2, 4);
				else
					Assert.Equal(3, Field(lane, "timeDelay"));
				if(Field(lane, "startTime") != 0)
					Assert.InRange(Field(lane, "startTime"), mixed ? 0.9f : 3, mixed ? 2 : 3);
			}
		}
		Assert.Equal(2, kinds.Count);

		Play.Load();
		Engine.Step();
		// CoringaPhase 0 triggers the special road, after which the pref reads 25 and the first
		// lane draws a start of 0 to 3 and a delay of 3 to 7.
		PlayerPrefs.SetInt("CoringaPhase", 0);
		Play.MovePlayer(1.125f);
		Engine.Run(0.04f);
		Assert.Equal(25, PlayerPrefs.GetInt("CoringaPhase"));
		Assert.InRange(Field(Play.Lanes()[0], "startTime"), 0, 3);
		Assert.InRange(Field(Play.Lanes()[0], "timeDelay"), 3, 7);
	}

	[Fact]
	public void FixedDelaySpawnersMakeACarAtOnceAndEverySixSeconds(){
		Play.Load();
		foreach(GameObject road in Play.Camera.background)
			foreach(GameObject lane in road.GetComponent<InstantiatorRules>().instatiatorCars)
				lane.GetComponent<Instantiator>().instantiateCarFixedDelay = true;
		HashSet<Cars> seen = new HashSet<Cars>();
		foreach(int each in new[] { 1, 2, 3 }){
			// Counts are cumulative: each lane has 1 car after 0.1 s, 2 after 6 more seconds and 3
			// after another 6.
			Play.Until(() => { seen.UnionWith(Play.All<Cars>()); return false; }, each == 1 ? 0.1f : 6);
			Assert.All(Play.Lanes(), lane => Assert.Equal(each, seen.Count(c => c.transform.parent == lane.transform)));
		}
	}

	[Fact]
	public void LowResourcesStopSpawnersOutOfView(){
		Play.Load();
		Play.Camera.disableResources = true;
		Engine.Step();
		Play.MovePlayer(1.125f);
		Engine.Run(12);
		// With disableResources on, spawners and bird spawners above y 12 are flagged stopped and
		// no car is found above 12.
		Assert.Contains(Play.All<Cars>(), c => c.transform.position.y < 10);
		Assert.DoesNotContain(Play.All<Cars>(), c => c.transform.position.y > 12);
		Assert.All(Play.All<Instantiator>(), lane => Assert.Equal(lane.transform.position.y > 12, lane.stopCars));
		Assert.All(Play.All<InstantiatorBird>(), birds => Assert.Equal(birds.transform.position.y > 12, birds.stopBirds));
	}

	// Cars

	[Fact]
	public void CarsPassSpeedOnInACrashAndDieAtAKiller(){
		Play.Load();
		Assert.True(Play.Until(() => Play.All<Cars>().Count >= 2, 10));
		Cars a = Play.All<Cars>()[0], b = Play.All<Cars>()[1];
		// Overlapping two cars leaves their speeds 5 apart, with one of them faster than
		// SpeedFast.
		b.transform.position = a.transform.position;
		Engine.Step();
		Assert.Equal(5, Mathf.Abs(a.speed - b.speed), 3);
		Assert.True(Mathf.Abs(a.speed) > PlayerPrefs.GetFloat("SpeedFast") || Mathf.Abs(b.speed) > PlayerPrefs.GetFloat("SpeedFast"));

		// A car moved onto a Killer is removed while the other car stays.
		a.transform.position = Play.All(g => g.tag == "Killer")[0].transform.position;
		Engine.Step();
		Assert.DoesNotContain(a.gameObject, Engine.Active());
		Assert.Contains(b.gameObject, Engine.Active());
	}

	// Player

	[Fact]
	public void TiltWalksAtTwoOrThreeAndRunsAtFive(){
		// Each tilt value maps to the distance moved: -0.9 steps back 2, -0.7 and -0.5 walk 2 and
		// 3, 0 runs 5, the only case with RunFast.
		foreach(KeyValuePair<string, float> tilt in new Dictionary<string, float> { { "-0.9", -2 }, { "-0.7", 2 }, { "-0.5", 3 }, { "0", 5 } }){
			Play.Load();
			Play.NoTraffic();
			Engine.Run(2);
			float y = Play.Player.position.y;
			Game.Do("tilt:" + tilt.Key + ":1");
			Assert.Equal(y + tilt.Value, Play.Player.position.y, 1);
			Assert.Equal(tilt.Value == 5, Play.Get<Animator>("Player").GetBool("RunFast"));
		}
	}

	[Fact]
	public void ScoreBonusGivesThreeWithinTenSecondsElseOneAndNothingBeforeTheSecondCrosswalk(){
		// -1 never crosses and scores 0; 0 reaches the bonus at once for 3; 11 arrives after ten
		// seconds for 1. Engine.step is added so the wait fully passes.
		foreach(float wait in new[] { -1f, 0, 11 }){
			Play.Load();
			Play.NoTraffic();
			Engine.Step();
			float bonus = GameObject.Find("ScoreBonus").transform.position.y;
			if(wait >= 0){
				Play.MovePlayer(1.125f);
				Engine.Run(wait + Engine.step);
			}
			Play.MovePlayer(bonus);
			Engine.Step();
			Assert.Equal(wait < 0 ? 0 : wait < 10 ? 3 : 1, Score.scorePoint);
		}
	}

	// GameOver

	[Fact]
	public void GameOverRaisesBestScoreAndShowsIt(){
		Play.Load();
		Engine.Step();
		// A Score of 9 above a BestScore of 4 raises the best to 9, and both texts show it.
		PlayerPrefs.SetInt("Score", 9);
		PlayerPrefs.SetInt("BestScore", 4);
		Application.LoadLevel("GameOver");
		Engine.Run(0.04f);
		Assert.Equal(9, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal("9", Play.Get<GUIText>("GameOverScore").text);
		Assert.Equal("9", Play.Get<GUIText>("GameOverBest").text);
	}
}

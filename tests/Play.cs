using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes as the program does: a fixed seed, input as the example sets it and
// frames by the engine loop. What is on screen is read from the scene or the console.
static class Play {

	public static StringWriter screen;

	// Start runs on the next frame, so inspector values may still be set after this
	public static void Load(int seed = 1){
		Cars.hit = Biker.hitBike = FollowCamera.bikeWayTime = false;
		Time.timeScale = 1;
		screen = new StringWriter();
		Console.SetOut(screen);
		Game.Load(seed);
	}

	public static FollowCamera Camera { get { return Get<FollowCamera>("Main Camera"); } }
	public static Transform Player { get { return GameObject.Find("Player").transform; } }

	public static void NoTraffic(){
		Camera.instantiateAllCars = Camera.instantiateAllBikes = false;
	}

	public static void MovePlayer(float y){
		Player.position = new Vector3(0, y, 0);
	}

	public static List<GameObject> All(Func<GameObject, bool> match){
		return Engine.Active().Where(match).ToList();
	}

	public static List<T> All<T>(){
		return Engine.Active().Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
	}

	public static T Get<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}

	// the lanes of the newest road, bottom to top
	public static List<Instantiator> Lanes(){
		return All<Instantiator>().Where(l => l.transform.parent.position.y == FollowCamera.newRoad.y).OrderBy(l => l.transform.position.y).ToList();
	}

	// frames until the condition holds, for the given seconds at most
	public static bool Until(Func<bool> condition, float seconds){
		for(int i = 0; i < seconds / Engine.step && !condition(); i++)
			Engine.Step();
		return condition();
	}

	// holds up until the Game Over screen is on
	public static void ToGameOver(int seed = 1){
		Load(seed);
		Input.SetAxis("Vertical", 1);
		Assert.True(Until(() => GameObject.Find("GameOver") != null, 60));
		Engine.Step();
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes as the program does: a fixed seed, input as the example sets it,
// frames by the engine loop. Everything on screen is read from the scene or the console.
static class Play {

	public static StringWriter screen;

	// Start runs on the first frame, so inspector values may still be set after this
	public static void Load(int seed = 1){
		Cars.hit = Biker.hitBike = false;
		screen = new StringWriter();
		Console.SetOut(screen);
		Game.Load(seed);
	}

	public static List<GameObject> All(Func<GameObject, bool> match){
		return Engine.Active().Where(match).ToList();
	}

	public static T Get<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}

	// runs frames until the condition holds, for the given seconds at most
	public static bool Until(Func<bool> condition, float seconds){
		for(int i = 0; i < seconds / Engine.step && !condition(); i++)
			Engine.Step();
		return condition();
	}
}

// The example: does the engine's host part for the game. It loads "Freeway" on an 800x480 screen
// and runs the steps given, one line each (game time, the drunk's height, the score text):
//   [seed:N] up:S down:S idle:S tilt:Y:S click:NAME
// With no steps it holds up from the start (the first lines show the 2 s countdown) until the
// drunk is hit, then uses the Game Over screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {

	public static void Load(int seed){
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Screen.width = 800;
		Screen.height = 480;
		Input.SetAxis("Vertical", 0);
		Input.acceleration = new Vector3();
		Application.LoadLevel("Freeway");
		Engine.Step();
	}

	// up:S, down:S or idle:S hold the Vertical axis; tilt:Y:S tilts; click:NAME clicks
	public static void Do(string step){
		string[] part = step.Split(':');
		if(part[0] == "click"){
			GameObject go = GameObject.Find(part[1]);
			if(go == null)
				Console.WriteLine("no " + part[1] + " on screen");
			else
				go.SendMessage("OnMouseDown");
			Engine.Run(0.1f);
		}else if(part[0] == "tilt"){
			GameObject.Find("Player").GetComponent<Player>().acceleration = true;
			Input.acceleration = new Vector3(0, Number(part[1]), 0);
			Engine.Run(Number(part[2]));
		}else{
			Input.SetAxis("Vertical", part[0] == "up" ? 1 : part[0] == "down" ? -1 : 0);
			Engine.Run(Number(part[1]));
		}
		Console.WriteLine(Line());
	}

	public static string Line(){
		GameObject player = GameObject.Find("Player");
		GameObject score = GameObject.FindGameObjectWithTag("Score");
		return string.Format(CultureInfo.InvariantCulture, "{0,6:0.00} s  height {1}  score {2}", Engine.time,
			player == null ? "-" : player.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture),
			score == null ? "-" : score.GetComponent<GUIText>().text);
	}

	static float Number(string text){
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}

public static class Program {

	public static void Main(string[] args){
		int first = args.Length > 0 && args[0].StartsWith("seed:") ? 1 : 0;
		Game.Load(first == 1 ? int.Parse(args[0].Substring(5)) : Environment.TickCount);
		if(args.Length > first){
			foreach(string step in args.Skip(first))
				Game.Do(step);
			return;
		}
		while(GameObject.Find("GameOver") == null && (Engine.time < 60 || Cars.hit || Biker.hitBike))
			Game.Do("up:1");
		foreach(string step in new[] { "click:Ranking", "click:ShareScoreOnTwitter", "click:ShareScoreOnFacebook", "click:PlayAgain" })
			Game.Do(step);
	}
}

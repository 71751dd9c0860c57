/*
 * Spawns one lane pattern of cars under this object: Start rolls a pattern number and
 * InstatiateCars turns it into one car per track, stepping up from the lowest lane. Each car is a
 * prefab copy made by ExecuteScript, parented here and given an order value and a start interval
 * on its Instantiator component. The static interval carries a growing delay from car to car.
 * Comparing CurrentPointsPhase with the PointsPhase preferences decides when prefabs 2 and 3
 * replace the base ones.
 */
using UnityEngine;

public class InstantiatorRules : MonoBehaviour {

	GameObject go;
	Instantiator script;
	Vector3 newPos;
	/// <summary>
	/// Random 0 to 3, read only by the pattern 7 and 8 positions.
	/// </summary>
	int swap; 

	/// <summary>
	/// Prefab 0 is used on the negative-x side and prefab 1 on the positive side; 2 and 3 take
	/// their places once a points phase is reached.
	/// </summary>
	public GameObject[] instatiatorCars;
	public int schema;
	public int totalTracks;

	/// <summary>
	/// The lane start x is mirrored with Mathf.Abs for the other side, and the offset moves
	/// alternate lanes 5 units further out.
	/// </summary>
	private float posX = -16.5f;
	private float posXoffset = -5;
	/// <summary>
	/// posY sets the first lane's y, and its absolute value, 2.25, is the spacing between lanes.
	/// </summary>
	private float posY = -2.25f;
	/// <summary>
	/// Counts down from 18 as cars are made, so each higher lane gets a lower order value.
	/// </summary>
	private int carOrder = 18;
	/// <summary>
	/// Static, so every InstantiatorRules shares it; Start resets interval to 2, and each looped
	/// car raises it by 4 until it passes 16.
	/// </summary>
	public static int instantiateSchema;
	public static float interval;

	void Start () {

		carOrder = 18;
		interval = 2;

		// Integer Random.Range excludes its upper bound, so six tracks give patterns 1 to 8 and
		// any other count gives 1 to 6. Nothing spawns unless InstantiateAllCars is 1.
		if(PlayerPrefs.GetInt("InstantiateAllCars") == 1)
			InstatiateCars(Random.Range(1, totalTracks == 6 ? 9 : 7));
	}

	void InstatiateCars(int schema){

		instantiateSchema = schema;
		// Both side flags are 0 or 1, rolled once per pattern for Instantiator to read.
		Instantiator.beginSide = Random.Range(0, 2);
		Instantiator.alternateSide = Random.Range(0, 2);
		swap = Random.Range(0, 4);

		// Pattern 1: every car starts on the negative-x side with prefab 0.
		if(schema == 1){

			newPos.x = posX + transform.position.x;
			newPos.y = posY + transform.position.y;

			ExecuteScript(carOrder, instatiatorCars[0], newPos);

			// Runs 3 times with four tracks and 5 times with six, so with the first car there is
			// one car per track.
			for(var i = 0; i <= (totalTracks == 4 ? 2 : 4); i++){

				// Each car sits one lane, 2.25, above the last.
				newPos.y += Mathf.Abs(posY);

				// Even steps push x 5 further out and odd steps bring it back: with the transform
				// at 0, x goes -16.5, -21.5, -16.5, -21.5 and so on.
				if(i == 0 || i == 2 || i == 4)
					newPos.x += posXoffset;
				else
					newPos.x -= posXoffset;

				// Past the phase, only the top lane gets prefab 2. The interval argument raises
				// the static field as it is passed: 6, 10, 14, 18, then 2 for any later call while
				// the field stays above 16.
				if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase02"))
					ExecuteScript(carOrder--, instatiatorCars[i == (totalTracks == 4 ? 2 : 4) ? 2 : 0], newPos, interval > 16 ? 2 : interval += 4);
				else
					ExecuteScript(carOrder--, instatiatorCars[0], newPos, interval > 16 ? 2 : interval += 4);
		
			}

		}

		// Pattern 2 mirrors pattern 1 on the positive-x side, with prefabs 1 and 3.
		if(schema == 2){

			newPos.x = Mathf.Abs(posX) + transform.position.x;
			newPos.y = posY + transform.position.y;

			ExecuteScript(carOrder, instatiatorCars[1], newPos);

			for(var i = 0; i <= (totalTracks == 4 ? 2 : 4); i++){
			
				newPos.y += Mathf.Abs(posY);
			
				if(i == 0 || i == 2 || i == 4)
					newPos.x -= posXoffset;
				else
					newPos.x += posXoffset;

				if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase02"))
					ExecuteScript(carOrder--, instatiatorCars[i == (totalTracks == 4 ? 2 : 4) ? 3 : 1], newPos, interval > 16 ? 2 : interval += 4);
				else
					ExecuteScript(carOrder--, instatiatorCars[1], newPos, interval > 16 ? 2 : interval += 4);

			}

		}

		// Pattern 3 starts on the positive-x side and moves the upper lanes to the negative side.
		if(schema == 3){

			newPos.x = Mathf.Abs(posX) + transform.position.x;
			newPos.y = posY + transform.position.y;
			ExecuteScript(carOrder, instatiatorCars[1], newPos);

			for(var i = 0; i <= (totalTracks == 4 ? 2 : 4); i++){

				newPos.y += Mathf.Abs(posY);

				if(i == 0 || i == 2 || i == 4)
					newPos.x -= posXoffset;
				else
					newPos.x += posXoffset;

				// At step 1 with four tracks, or step 2 with six, x jumps to the negative side.
				// That lane and all later ones use prefab 0 or 2, and earlier ones use 1 or 3.
				if(i == ((totalTracks == 4) ? 1 : 2))
					newPos.x = posX + transform.position.x;

				// Only steps 1 and 2 can take the phase prefabs; steps 0, 3 and 4 always get the
				// base prefab for their side.
				if(i == 1 || i == 2){

					if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase02"))
						ExecuteScript(carOrder--, instatiatorCars[i >= ((totalTracks == 4) ? 1 : 2) ? 2 : 3], newPos, interval > 16 ? 2 : interval += 4);
					else
						ExecuteScript(carOrder--, instatiatorCars[i >= ((totalTracks == 4) ? 1 : 2) ? 0 : 1], newPos, interval > 16 ? 2 : interval += 4);	
				}else
					ExecuteScript(carOrder--, instatiatorCars[i >= ((totalTracks == 4) ? 1 : 2) ? 0 : 1], newPos, interval > 16 ? 2 : interval += 4);


			}	

		}

		// Pattern 4 mirrors pattern 3: it starts on the negative-x side and jumps to the positive
		// side.
		if(schema == 4){

			newPos.x = posX + transform.position.x;
			newPos.y = posY + transform.position.y;
			ExecuteScript(carOrder, instatiatorCars[0], newPos);

			for(var i = 0; i <= (totalTracks == 4 ? 2 : 4); i++){

				newPos.y += Mathf.Abs(posY);
			
				if(i == 0 || i == 2 || i == 4)
					newPos.x += posXoffset;
				else
					newPos.x -= posXoffset;

				if(i == ((totalTracks == 4) ? 1 : 2))
					newPos.x = Mathf.Abs(posX) + transform.position.x;

				if(i == 1 || i == 2){

					if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase02"))
						ExecuteScript(carOrder--, instatiatorCars[i >= ((totalTracks == 4) ? 1 : 2) ? 3 : 2], newPos, interval > 16 ? 2 : interval += 4);
					else
						ExecuteScript(carOrder--, instatiatorCars[i >= ((totalTracks == 4) ? 1 : 2) ? 1 : 0], newPos, interval > 16 ? 2 : interval += 4);

				}else
					ExecuteScript(carOrder--, instatiatorCars[i >= ((totalTracks == 4) ? 1 : 2) ? 1 : 0], newPos, interval > 16 ? 2 : interval += 4);

			}

		}

		// Patterns 5 and 6 are mirrors with fixed positions and intervals. Pattern 5 starts at
		// -14.5 and alternates sides lane by lane, with intervals 2, 6, 10 and 14, then 2 and 6
		// for six tracks.
		if(schema == 5 || schema == 6){

			newPos.x = (schema == 5 ? posX + 2f : Mathf.Abs(posX) - 2f) + transform.position.x;
			newPos.y = posY + transform.position.y;
			ExecuteScript(carOrder, instatiatorCars[(schema == 5 ? 0 : 1)], newPos);

			newPos.x = (schema == 5 ? Mathf.Abs(posX) - 2f : posX + 2f) + transform.position.x;
			newPos.y += Mathf.Abs(posY);

			ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 1 : 0)], newPos, 6);
		

			newPos.x = (schema == 5 ? posX + 1f : Mathf.Abs(posX) - 1f) + transform.position.x;
			newPos.y += Mathf.Abs(posY);

			ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 0 : 1)], newPos, 10);
		

			newPos.x = (schema == 5 ? Mathf.Abs(posX)  : posX) + transform.position.x;
			newPos.y += Mathf.Abs(posY);

			// This check uses PointsPhase01. With four tracks this top lane can take the phase
			// prefab; with six tracks the check moves to the sixth lane.
			if(totalTracks == 4 && PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase01"))
				ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 3 : 2)], newPos, 14);
			else
				ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 1 : 0)], newPos, 14);
				

			if(totalTracks == 6){
			
				newPos.x = (schema == 5 ? posX : Mathf.Abs(posX)) + transform.position.x;
				newPos.y += Mathf.Abs(posY);
				ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 0 : 1)], newPos, 2);
		
				newPos.x = (schema == 5 ? Mathf.Abs(posX) : posX) + transform.position.x;
				newPos.y += Mathf.Abs(posY);

				if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase01"))
					ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 3 : 2)], newPos, 6);
				else
					ExecuteScript(carOrder--, instatiatorCars[(schema == 5 ? 1 : 0)], newPos, 6);
				
			
			}
		
		}

		// Patterns 7 and 8 are mirrors: lanes 1, 2, 5 and 6 start from one side, and lanes 3 and 4
		// start from the other.
		if(schema == 7 || schema == 8){
		
			newPos.x = (schema == 7 ? posX : Mathf.Abs(posX)) + transform.position.x;
		
			// Every branch gives -20 for pattern 7 and 20 for pattern 8, as a world x with no
			// transform offset.
			if(swap < 2)
				newPos.x = (schema == 7 ? -20 : 20);
			else if(schema == 8)
				newPos.x = 20;
			else
				newPos.x = -20;

			newPos.y = posY + transform.position.y;

			ExecuteScript(carOrder, instatiatorCars[(schema == 7 ? 0 : 1)], newPos);

			newPos.x = (schema == 7 ? posX : Mathf.Abs(posX)) + transform.position.x;
			newPos.y += Mathf.Abs(posY);

			ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 0 : 1)], newPos, 6);
		

			// Likewise, every branch gives 20 for pattern 7 and -20 for pattern 8.
			newPos.x = (schema == 7 ? Mathf.Abs(posX) : posX) + transform.position.x;
			if(swap < 2)
				newPos.x = (schema == 7 ? 20 : -20);
			else if(schema == 8)
				newPos.x = -20;
			else
				newPos.x = (schema == 7 ? 20 : -20);
			newPos.y += Mathf.Abs(posY);

			// Lanes 3 and 4 take prefab 2 or 3 once PointsPhase02 is reached.
			if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase02"))
				ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 3 : 2)], newPos, 10);
			else
				ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 1 : 0)], newPos, 10);
			
			
			newPos.x = (schema == 7 ? Mathf.Abs(posX) : posX) + transform.position.x;
			newPos.y += Mathf.Abs(posY);

			if(PlayerPrefs.GetInt("CurrentPointsPhase") >= PlayerPrefs.GetInt("PointsPhase02"))
				ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 3 : 2)], newPos, 14);
			else
				ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 1 : 0)], newPos, 14);
			
			
			if(totalTracks == 6){

				newPos.x = (schema == 7 ? posX : Mathf.Abs(posX)) + transform.position.x;
				if(swap < 2)
					newPos.x = (schema == 7 ? -20 : 20);
				else if(schema == 8)
					newPos.x = 20;
				else
					newPos.x = -20;
				newPos.y += Mathf.Abs(posY);

				ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 0 : 1)], newPos, 2);
		
				newPos.x = (schema == 7 ? posX : Mathf.Abs(posX)) + transform.position.x;
				newPos.y += Mathf.Abs(posY);

				ExecuteScript(carOrder--, instatiatorCars[(schema == 7 ? 0 : 1)], newPos, 6);
				
			}
		}
	}

	/// <summary>
	/// Clones the prefab at pos with this object's rotation and parents it here, so the cars move
	/// and are destroyed with this object. The go parameter hides the go field.
	/// </summary>
	void ExecuteScript(int order, GameObject go, Vector3 pos, float interval = 2){

		go = Instantiate(go, pos, transform.rotation) as GameObject;
		go.transform.parent = transform;
		script = go.GetComponent<Instantiator>();
		// Reads the carOrder field, which the callers' post-decrement has already lowered: 18 for
		// the first car, then 17, 16 and so on.
		script.orderLayer = carOrder;
		// The final interval is always 2 more than the initial one, for example 6 and 8.
		script.intervalInitial = interval;
		script.intervalFinal = interval+2;
	
	}
}

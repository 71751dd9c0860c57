// Stand-in for the engine's object model (UnityEngine): objects, components, behaviours and
// transforms, with the few components the scripts in src/ use. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		static int count;
		internal int id = ++count;
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj){
			Engine.Destroy((GameObject)obj);
		}

		internal Object Copy(){
			Object copy = (Object)MemberwiseClone();
			copy.id = ++count;
			return copy;
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		// host's part: a new object enters the scene as a root
		public GameObject(string name){
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.roots.Add(this);
		}

		// host's part: a template that stays out of the scene, for Instantiate
		public static GameObject Prefab(string name){
			GameObject go = new GameObject(name);
			Engine.roots.Remove(go);
			return go;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// host's part
		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if(!Engine.loading && c is MonoBehaviour && Engine.IsActive(this))
				Engine.Awake((MonoBehaviour)(object)c);
			return c;
		}

		public T GetComponent<T>(){
			foreach(Component c in components)
				if(c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>(){
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value){
			activeSelf = value;
			if(value && !Engine.loading && Engine.IsActive(this))
				Engine.AwakeTree(this);
		}

		// host's part: a click or any other message by name
		public void SendMessage(string method){
			Engine.Send(this, method, null);
		}

		public static GameObject Find(string name){
			return Engine.Active().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.Active().FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>(){ return gameObject.GetComponents<T>(); }

		// itself first, then the children
		public T GetComponentInChildren<T>(){
			T found = GetComponent<T>();
			foreach(Transform child in transform.children)
				if(found == null)
					found = child.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal class Invoke { public string method; public float due, repeat; }

		internal bool awoken, started;
		internal List<Invoke> invokes = new List<Invoke>();
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public void InvokeRepeating(string method, float delay, float repeat){
			invokes.Add(new Invoke { method = method, due = Engine.time + delay, repeat = repeat });
		}

		// runs to its first yield now; each yield waits one frame
		public void StartCoroutine(IEnumerator routine){
			if(routine.MoveNext())
				coroutines.Add(routine);
		}

		internal void Reset(){
			awoken = started = false;
			invokes = new List<Invoke>();
			coroutines = new List<IEnumerator>();
		}
	}

	// world position and rotation; moving carries the children
	public class Transform : Component {

		Vector3 world;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return world; }
			set { Move(value - world); }
		}

		public Vector3 eulerAngles {
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform parent {
			get { return up; }
			set {
				if(up != null)
					up.children.Remove(this);
				else
					Engine.roots.Remove(gameObject);
				up = value;
				if(up != null)
					up.children.Add(this);
				else
					Engine.roots.Add(gameObject);
			}
		}

		void Move(Vector3 delta){
			world = world + delta;
			foreach(Transform child in children)
				child.Move(delta);
		}

		// in the object's own rotation
		public void Translate(Vector3 translation){
			position = world + rotation * translation;
		}

		public Transform GetChild(int index){ return children[index]; }
	}

	public class Collider2D : Behaviour {

		// host's part: a box around the position
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {

		public GameObject gameObject;
	}

	public class Animator : Behaviour {

		Dictionary<string, bool> bools;
		internal string state;

		public void SetBool(string name, bool value){
			if(bools == null)
				bools = new Dictionary<string, bool>();
			bools[name] = value;
		}

		// host's part, for the tests
		public bool GetBool(string name){
			bool v;
			return bools != null && bools.TryGetValue(name, out v) && v;
		}

		public void Play(string stateName){ state = stateName; }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
	}

	public class SpriteRenderer : Component {

		public Sprite sprite;
		public int sortingOrder;
	}

	// the console is the screen: each new text is a line
	public class GUIText : Behaviour {

		string shown;

		public string text {
			get { return shown; }
			set {
				if(value != shown)
					Console.WriteLine(gameObject.name + ": " + value);
				shown = value;
			}
		}
	}

	public class GUITexture : Behaviour {

		public Texture texture;
	}

	public class Camera : Behaviour {

		public float orthographicSize = 5;
	}
}

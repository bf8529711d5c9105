// Stand-in for the Unity engine (UnityEngine): plain C# classes with only the members that the scripts,
// the example and the tests call. Nothing is drawn and nothing runs by itself: the example runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute {}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Time {
		// Set by whoever runs the frames.
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object messaggio) { Console.WriteLine (messaggio); }
		public static void LogError (object messaggio) { Console.Error.WriteLine (messaggio); }
	}

	public static class Random {
		static System.Random generatore = new System.Random ();

		public static void InitState (int seed) { generatore = new System.Random (seed); }

		// The upper bound is left out.
		public static int Range (int min, int max) { return generatore.Next (min, max); }
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 MoveTowards (Vector3 da, Vector3 a, float passo) {
			float dx = a.x - da.x, dy = a.y - da.y, dz = a.z - da.z;
			float distanza = (float) Math.Sqrt (dx * dx + dy * dy + dz * dz);
			if (distanza <= passo)
				return a;
			return new Vector3 (da.x + dx / distanza * passo, da.y + dy / distanza * passo, da.z + dz / distanza * passo);
		}
	}

	public class GameObject {
		internal static List<GameObject> vivi = new List<GameObject> ();
		internal List<Component> componenti = new List<Component> ();
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			vivi.Add (this);
		}

		// Only active objects are found.
		public static GameObject Find (string name) {
			return vivi.Find (o => o.name == name && o.activeSelf);
		}

		public T AddComponent<T> () where T : Component, new () {
			T componente = new T ();
			componente.gameObject = this;
			componenti.Add (componente);
			return componente;
		}

		public T GetComponent<T> () {
			foreach (Component componente in componenti)
				if (componente is T trovato)
					return trovato;
			return default;
		}

		public void SetActive (bool valore) { activeSelf = valore; }

		// Calls the named method without arguments, private ones too, on each script of the object.
		public void SendMessage (string metodo, SendMessageOptions opzioni) {
			bool ricevuto = false;
			foreach (Component componente in componenti.ToArray ())
				for (Type tipo = componente.GetType (); componente is MonoBehaviour && tipo != typeof (MonoBehaviour); tipo = tipo.BaseType) {
					MethodInfo m = tipo.GetMethod (metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
					if (m != null) {
						m.Invoke (componente, BindingFlags.DoNotWrapExceptions, null, null, null);
						ricevuto = true;
						break;
					}
				}
			if (!ricevuto && opzioni == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + metodo + " has no receiver!");
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		// The object itself and all its children, inactive ones only when asked.
		public Component[] GetComponentsInChildren (Type tipo, bool includeInactive) {
			List<Component> trovati = new List<Component> ();
			raccogli (transform, tipo, includeInactive, trovati);
			return trovati.ToArray ();
		}

		static void raccogli (Transform t, Type tipo, bool inattivi, List<Component> trovati) {
			if (!inattivi && !t.gameObject.activeSelf)
				return;
			trovati.AddRange (t.gameObject.componenti.FindAll (tipo.IsInstanceOfType));
			foreach (Transform figlio in t.figli)
				raccogli (figlio, tipo, inattivi, trovati);
		}
	}

	public class Transform : Component {
		internal List<Transform> figli = new List<Transform> ();
		Transform genitore;
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return genitore; }
			set {
				genitore?.figli.Remove (this);
				genitore = value;
				genitore?.figli.Add (this);
			}
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 (eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Component {}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// There are no scene files here: loading one only unloads every object of the scene before,
		// and the caller builds the objects of the new one.
		public static void LoadScene (string nome) { GameObject.vivi.Clear (); }
	}
}

// A stand-in for the Unity engine: game objects and their components.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class GameObject {
		public string name;
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		// A new object joins the loaded scene
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManager.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public static GameObject Find (string name) {
			return SceneManager.objects.Find (o => o.activeSelf && o.name == name);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public static T FindObjectOfType<T> () where T : Component {
			return SceneManager.All<T> ().FirstOrDefault ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect (0, 0, 1, 1);
	}

	// Its box: the transform's position ± localScale/2
	public class BoxCollider : Component {
	}

	// Mass 1: a force or torque changes the velocity by itself times the frame's length, applied as
	// it is added, so a velocity set later in the frame holds; the physics step moves the body
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float maxAngularVelocity = 7f;
		public bool freezeRotation;
		internal bool touching;

		public void AddForce (float x, float y, float z) {
			velocity += new Vector3 (x, y, z) * Time.deltaTime;
		}

		public void AddTorque (float x, float y, float z) {
			angularVelocity += new Vector3 (x, y, z) * Time.deltaTime;
			if (angularVelocity.magnitude > maxAngularVelocity) {
				angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
			}
		}
	}
}

// A stand-in for the Unity engine: the player loop, time and a plain physics step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; private set; }
		// Counts from the game's start, across scene loads
		public static float time { get; private set; }

		internal static void Advance (float frame) {
			deltaTime = frame;
			time += frame;
		}
	}

	public static class PlayerLoop {
		// One frame; the host calls it with the frame's length
		public static void Run (float deltaTime) {
			Time.Advance (deltaTime);
			foreach (MonoBehaviour script in Scripts ().Where (s => !s.started)) {
				script.started = true;
				Call (script, "Start");
			}
			Physics.Simulate (deltaTime);
			foreach (MonoBehaviour script in Scripts ()) {
				Call (script, "Update");
			}
			foreach (MonoBehaviour script in Scripts ()) {
				Call (script, "LateUpdate");
			}
			SceneManager.CompleteLoad ();
		}

		static List<MonoBehaviour> Scripts () {
			return SceneManager.All<MonoBehaviour> ().ToList ();
		}

		// Messages are found by name, private ones too
		internal static void Call (MonoBehaviour script, string message) {
			script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (script, null);
		}
	}

	// No gravity, no friction; a body lies on a box when its bottom is at the box's top
	public static class Physics {
		const float Tolerance = 0.01f;

		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) {
			return SceneManager.All<BoxCollider> ().Any (box => Hits (box.transform, origin, direction, maxDistance));
		}

		internal static void Simulate (float step) {
			List<BoxCollider> boxes = SceneManager.All<BoxCollider> ().ToList ();
			foreach (Rigidbody body in SceneManager.All<Rigidbody> ().ToList ()) {
				Transform t = body.transform;
				t.position += body.velocity * step;
				if (!body.freezeRotation) {
					t.eulerAngles += body.angularVelocity * (step * 180f / MathF.PI);
				}
				bool touching = boxes.Any (box => box.gameObject != body.gameObject && LiesOn (t, box.transform));
				if (touching || body.touching) {
					foreach (MonoBehaviour script in body.gameObject.components.OfType<MonoBehaviour> ()) {
						PlayerLoop.Call (script, touching ? "OnCollisionStay" : "OnCollisionExit");
					}
				}
				body.touching = touching;
			}
		}

		static bool LiesOn (Transform body, Transform box) {
			Vector3 p = body.position, c = box.position, half = box.localScale * 0.5f;
			return Math.Abs (p.y - body.localScale.y * 0.5f - (c.y + half.y)) < Tolerance
				&& Math.Abs (p.x - c.x) <= half.x && Math.Abs (p.z - c.z) <= half.z;
		}

		// Slab test; a box that holds the origin doesn't count
		static bool Hits (Transform box, Vector3 origin, Vector3 direction, float maxDistance) {
			Vector3 c = box.position, half = box.localScale * 0.5f;
			float near = 0f, far = maxDistance;
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				float low = c[i] - half[i], high = c[i] + half[i];
				bool within = origin[i] >= low && origin[i] <= high;
				inside &= within;
				if (direction[i] == 0f) {
					if (!within) {
						return false;
					}
					continue;
				}
				float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return !inside && near <= far;
		}
	}
}

// A stand-in for the Unity engine: the build's scene list and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;

		public GameObject[] GetRootGameObjects () {
			return SceneManager.objects.ToArray ();
		}
	}

	public static class SceneManager {
		// The build's scene list: each scene's name and the code that lays it out, filled by the host
		public static readonly List<(string name, Action layout)> scenes = new List<(string name, Action layout)> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static Scene active;
		static (string name, Action layout)? pending;

		public static Scene GetActiveScene () {
			return active;
		}

		// Names match case-insensitively; the load completes at the end of the frame
		public static void LoadScene (string name) {
			(string name, Action layout) scene = scenes.Find (s => string.Equals (s.name, name, StringComparison.OrdinalIgnoreCase));
			if (scene.name == null) {
				Console.Error.WriteLine ("Scene '" + name + "' couldn't be loaded: it is not in the build's scene list");
				return;
			}
			pending = scene;
		}

		internal static void CompleteLoad () {
			if (pending is (string name, Action layout)) {
				pending = null;
				objects.Clear ();
				active = new Scene { name = name };
				layout ();
			}
		}

		internal static IEnumerable<T> All<T> () {
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ());
		}
	}
}

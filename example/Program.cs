// The start: plays the Unity host's part. It lays out the build's scenes, feeds typed input to the
// stand-in engine's frames and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool quit = false;
// The loop checks this flag before reading each line, and Show reports the quit instead of the
// scene.
Application.quitting += () => quit = true;
// Start runs two frames, so the title's scripts have already had Start and Update before the first
// Show.
Host.Start ();
Show ();
string line;
while (!quit && (line = Console.ReadLine ()) != null) {
	// An empty line gives an empty array, so words[0] throws IndexOutOfRangeException and the
	// usage line is printed.
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (words[0]) {
		case "click":
			Host.Click (words[1]);
			break;
		case "hold":
			// Everything after the seconds is input: "hold 1 Vertical=1" holds that axis at 1 for
			// 60 frames.
			Host.Hold (float.Parse (words[1], CultureInfo.InvariantCulture), words[2..]);
			break;
		case "screen":
			Screen.SetResolution (int.Parse (words[1]), int.Parse (words[2]), false);
			// One frame lets the scripts' Update see the new size before Show prints the camera
			// rect.
			Host.Frames (1);
			break;
		default:
			throw new FormatException ();
		}
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException) {
		Console.WriteLine ("commands: click NAME (a title button) | hold SECONDS [INPUT...] | screen W H");
		continue;
	}
	Show ();
}

void Show () {
	if (quit) {
		Console.WriteLine ("The game quit.");
		return;
	}
	Console.WriteLine ($"{SceneManager.GetActiveScene ().name}  time {Time.time:F2}  quality {QualitySettings.GetQualityLevel ()}");
	foreach (GameObject o in SceneManager.GetActiveScene ().GetRootGameObjects ().Where (o => o.activeSelf)) {
		string shown = "  " + o.name + " " + o.transform.position;
		if (o.GetComponent<Text> () is Text text) {
			shown += " \"" + text.text + "\"";
		}
		if (o.GetComponent<RawImage> () is RawImage image) {
			shown += image.enabled ? " shown" : " hidden";
		}
		if (o.GetComponent<Camera> () is Camera camera) {
			shown += " rect " + camera.rect;
		}
		if (o.GetComponent<Rigidbody> () is Rigidbody body) {
			shown += " velocity " + body.velocity + " angular " + body.angularVelocity;
		}
		Console.WriteLine (shown);
	}
}

public static class Host {
	/// <summary>
	/// Every frame lasts 1/60 s, so one second is 60 frames.
	/// </summary>
	const float Frame = 1f / 60f;

	// The build's scene list, laid out in code: TitleScreen first, then Stage1-Stage4
	public static void Start () {
		SceneManager.scenes.Clear ();
		SceneManager.scenes.Add (("TitleScreen", Title));
		for (int n = 1; n <= 4; n++) {
			// Each lambda captures its own copy; if they captured n, every one would build
			// Stage(5) after the loop ends.
			int stage = n;
			SceneManager.scenes.Add (("Stage" + n, () => Stage (stage)));
		}
		SceneManager.LoadScene ("TitleScreen");
		// The first frame completes the load at its end and lays out the scene; the second runs
		// the new scripts' Start and Update.
		Frames (2);
	}

	// A title button: its frame, then the loaded scene's first
	public static void Click (string button) {
		// Invokes the Scene_Controller method named by the button through reflection; an unknown
		// name makes GetMethod return null, which the caller catches.
		typeof (Scene_Controller).GetMethod (button).Invoke (GameObject.Find ("Canvas").GetComponent<Scene_Controller> (), null);
		Frames (2);
	}

	// Inputs: an axis as Name=value, or a key
	public static void Hold (float seconds, params string[] inputs) {
		foreach (string input in inputs) {
			string[] axis = input.Split ('=');
			// "Vertical=0.5" holds that axis at 0.5; a bare "q" is stored as 1, and any key
			// present counts as pressed.
			Input.held[axis[0]] = axis.Length > 1 ? float.Parse (axis[1], CultureInfo.InvariantCulture) : 1f;
		}
		// For example, 0.1 / (1/60) = 6 frames after rounding.
		Frames ((int)Math.Round (seconds / Frame));
		// Clearing the inputs releases them, so nothing is still held after the hold ends.
		Input.held.Clear ();
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			PlayerLoop.Run (Frame);
		}
	}

	static void Title () {
		for (int i = 1; i <= 4; i++) {
			new GameObject ("StageTime" + i).AddComponent<Text> ();
		}
		new GameObject ("TimeReset");
		GameObject canvas = new GameObject ("Canvas");
		canvas.AddComponent<TitleScreen_Controller> ();
		canvas.AddComponent<Scene_Controller> ();
	}

	// Stage n: a ground 10 wide from z 5 to -(10n+5), the finish at -10n, 2n-2 cubes beside the path
	static void Stage (int n) {
		GameObject ground = new GameObject ("Ground");
		// Centre z -5n with depth 10n+10 covers z 5 to -(10n+5); for n=1 that is z 5 to -15. The
		// top is at y 0, where the ball's bottom lies.
		ground.transform.position = new Vector3 (0, -0.5f, -5 * n);
		ground.transform.localScale = new Vector3 (10, 1, 10 * n + 10);
		ground.AddComponent<BoxCollider> ();
		GameObject ball = new GameObject ("Ball");
		ball.transform.position = new Vector3 (0, 0.5f, 0);
		ball.AddComponent<Rigidbody> ();
		// The stage id is zero-based: Stage1 gets 0.
		ball.AddComponent<Ball_Controller> ().stageid = n - 1;
		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraPortRect_Controller> ();
		new GameObject ("Time").AddComponent<Text> ();
		new GameObject ("FinishObject").transform.position = new Vector3 (0, 0.5f, -10 * n);
		new GameObject ("FinishImage").AddComponent<RawImage> ().enabled = false;
		for (int k = 1; k <= 2 * n - 2; k++) {
			GameObject cube = new GameObject ("RotateCube" + k);
			// Odd k go at x 3 and even k at x -3, 5 apart along z; Stage4 gets six cubes down to z
			// -30.
			cube.transform.position = new Vector3 (k % 2 == 1 ? 3 : -3, 0.5f, -5 * k);
			cube.AddComponent<Rigidbody> ();
		}
		new GameObject ("Stage").AddComponent<Object_Controller> ();
	}
}

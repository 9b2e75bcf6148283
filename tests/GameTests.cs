// Each job of the game, through the example's scenes and the stand-in engine's frames. The tests
// share the engine's statics, so they stay in one class and run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : IDisposable {
	/// <summary>
	/// Each test runs in its own temporary folder, so save.dat starts absent; Dispose moves back to
	/// the old folder and deletes the temporary one.
	/// </summary>
	readonly string home = Directory.GetCurrentDirectory ();
	readonly string folder = Directory.CreateTempSubdirectory ().FullName;

	public GameTests () {
		Directory.SetCurrentDirectory (folder);
	}

	public void Dispose () {
		Directory.SetCurrentDirectory (home);
		Directory.Delete (folder, true);
	}

	static string Label (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static Vector3 Position (string name) {
		return GameObject.Find (name).transform.position;
	}

	/// <summary>
	/// BinaryWriter encodes as UTF-8 by default, so the seven ASCII header chars take 7 bytes. The
	/// 2-byte version follows, then the four stage times.
	/// </summary>
	static void WriteSave (string header, short version) {
		using BinaryWriter writer = new BinaryWriter (File.Create ("save.dat"));
		writer.Write (header.ToCharArray ());
		writer.Write (version);
		foreach (float time in new[] { 1.5f, 2f, 3f, 4f }) {
			writer.Write (time);
		}
	}

	[Fact]
	public void TitleCreatesTheSaveOrShowsItsTimes () {
		Host.Start ();
		using (BinaryReader reader = new BinaryReader (File.OpenRead ("save.dat"))) {
			Assert.Equal ("BRGSAVE", new string (reader.ReadChars (7)));
			Assert.Equal (276, reader.ReadInt16 ());
			Assert.All (Enumerable.Range (0, 4), i => Assert.Equal (999f, reader.ReadSingle ()));
		}
		Assert.All (Enumerable.Range (1, 4), i => Assert.Equal ("最速タイム:999.00秒", Label ("StageTime" + i)));
		// The root list includes inactive objects, so this finds TimeReset even though the title
		// has deactivated it.
		Assert.Contains (SceneManager.GetActiveScene ().GetRootGameObjects (), o => o.name == "TimeReset" && !o.activeSelf);

		WriteSave ("BRGSAVE", 276);
		Host.Start ();
		Assert.Equal ("最速タイム:1.50秒", Label ("StageTime1"));
		Assert.Equal ("最速タイム:4.00秒", Label ("StageTime4"));
	}

	[Theory]
	[InlineData ("BRGSAVX", 276)]
	[InlineData ("BRGSAVE", 300)]
	public void BadSaveQuitsTheGame (string header, short version) {
		WriteSave (header, version);
		bool quit = false;
		Action quitting = () => quit = true;
		Application.quitting += quitting;
		Host.Start ();
		// Application.quitting is static and shared by every test, so the handler must be removed.
		Application.quitting -= quitting;
		Assert.True (quit);
	}

	[Fact]
	public void StageButtonsLoadTheirStage () {
		for (int n = 1; n <= 4; n++) {
			// Clicking loads a stage, so each button needs a fresh title first.
			Host.Start ();
			Host.Click ("Stage" + n);
			Assert.Equal ("Stage" + n, SceneManager.GetActiveScene ().name);
			Assert.Equal (n - 1, GameObject.Find ("Ball").GetComponent<Ball_Controller> ().stageid);
		}
	}

	// The labels read what SaveDataReset stored in PlayerPrefs, then save.dat when the title comes back
	[Fact]
	public void TimeResetShowsTheResetTimes () {
		WriteSave ("BRGSAVE", 276);
		Host.Start ();
		Host.Click ("SaveDataReset");
		Assert.All (Enumerable.Range (1, 4), i => Assert.Equal ("最速タイム:999.00秒", Label ("StageTime" + i)));
		Host.Start ();
		Assert.All (Enumerable.Range (1, 4), i => Assert.Equal ("最速タイム:999.00秒", Label ("StageTime" + i)));
	}

	[Fact]
	public void BallRollsToTheFinishAndKeepsTheBestTime () {
		Host.Start ();
		Host.Click ("Stage1");
		Host.Hold (1f, "Vertical=1");
		Vector3 ball = Position ("Ball");
		Assert.True (ball.x == 0f && ball.z < 0f);
		// The camera follows the ball from 3 up and 5 behind.
		Assert.Equal (ball + new Vector3 (0, 3, 5), Position ("Main Camera"));
		Assert.Equal ("タイム:1.02", Label ("Time"));

		// Three seconds in total takes the ball past the finish at z -10. A further hold then
		// changes neither the time nor the ball's position.
		Host.Hold (2f, "Vertical=1");
		Assert.True (GameObject.Find ("FinishImage").GetComponent<RawImage> ().enabled);
		string shown = Label ("Time");
		ball = Position ("Ball");
		Host.Hold (1f, "Vertical=1");
		Assert.Equal (shown, Label ("Time"));
		Assert.Equal (ball, Position ("Ball"));
		using (BinaryReader reader = new BinaryReader (File.OpenRead ("save.dat"))) {
			// Skips the 7 header bytes and the 2-byte version, so the next float is Stage1's time.
			reader.ReadBytes (9);
			Assert.Equal (shown, "タイム:" + reader.ReadSingle ().ToString ("F2"));
		}
		// Substring(4) drops the four characters of "タイム:" and keeps the number.
		string best = "最速タイム:" + shown.Substring (4) + "秒";
		// Holding no input lets the finished stage return to the title.
		Host.Hold (1f);
		Assert.Equal (best, Label ("StageTime1"));

		Host.Click ("Stage1");
		// At half input this run is slower, and the best time it must not replace stays shown.
		Host.Hold (7f, "Vertical=0.5");
		Assert.Equal ("TitleScreen", SceneManager.GetActiveScene ().name);
		Assert.Equal (best, Label ("StageTime1"));
	}

	[Fact]
	public void FallingOffRestartsTheStage () {
		Host.Start ();
		Host.Click ("Stage1");
		// The ball leaves the ground's edge at x -5.
		Host.Hold (3f, "Horizontal=1");
		Assert.True (Position ("Ball").x < -5f);
		// The stage reloads: the ball is back at its start and the timer has restarted.
		Host.Hold (2f);
		Assert.Equal (new Vector3 (0, 0.5f, 0), Position ("Ball"));
		Assert.True (float.Parse (Label ("Time").Substring (4)) < 1f);
	}

	[Fact]
	public void KeysSetQualityAndLoadTheTitle () {
		Host.Start ();
		Host.Click ("Stage2");
		// Both keys are held together for 6 frames.
		Host.Hold (0.1f, "q", "3");
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Host.Hold (0.1f, "t");
		Assert.Equal ("TitleScreen", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void CubesSpinAtTheirLimitsWherePresent () {
		Host.Start ();
		Host.Click ("Stage4");
		// Stage4's six cubes, compared to 4 decimal places. Stage1 has no cubes, so the second
		// half checks that the stage still runs without any.
		float[] spins = { 7f, -7f, 7f, -3.5f, 3.5f, -3.5f };
		for (int k = 1; k <= 6; k++) {
			Assert.Equal (spins[k - 1], GameObject.Find ("RotateCube" + k).GetComponent<Rigidbody> ().angularVelocity.y, 4);
		}
		Host.Start ();
		Host.Click ("Stage1");
		Host.Hold (0.1f);
		Assert.Equal ("Stage1", SceneManager.GetActiveScene ().name);
	}

	[Theory]
	[InlineData (1000, 450, 0.1f, 0f, 0.8f, 1f)]
	[InlineData (1000, 1000, 0f, 0.21875f, 1f, 0.5625f)]
	[InlineData (1920, 1080, 0f, 0f, 1f, 1f)]
	public void CameraKeepsItsAspect (int width, int height, float x, float y, float w, float h) {
		Host.Start ();
		Host.Click ("Stage1");
		Screen.SetResolution (width, height, false);
		// One frame lets the camera's script react to the new resolution.
		Host.Frames (1);
		Rect rect = GameObject.Find ("Main Camera").GetComponent<Camera> ().rect;
		Assert.Equal (new[] { x, y, w, h }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Math.Abs (a - b) < 1e-5f);
	}
}

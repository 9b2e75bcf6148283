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
		Assert.Contains (SceneManager.GetActiveScene ().GetRootGameObjects (), o => o.name == "TimeReset" && !o.activeSelf);

		WriteSave ("BRGSAVE", 276);
		Host.Start ();
		Assert.Equal ("最速タイム:1.50秒", Label ("StageTime1"));
		Assert.Equal ("最速タイム:4.00秒", Label ("StageTime4"));
	}
}

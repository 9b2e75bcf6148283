/*
 * Loads or creates save.dat at title startup, fills the static stagetime array that
 * Ball_Controller compares goal times against, and shows the four best times. The file holds a
 * 7-character header, a 16-bit version and four floats in stage order; 999 marks a stage with no
 * record.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class TitleScreen_Controller : MonoBehaviour {
	readonly string save_path = "save.dat";
	/// <summary>
	/// The array is static, so its values survive scene loads and can be read without an instance;
	/// Start reloads or recreates it each time the title opens.
	/// </summary>
	public static float[] stagetime = new float[4];

	// セーブデータ作成
	public void SaveDataCreate() {
		stagetime[0] = 999f;
		stagetime[1] = 999f;
		stagetime[2] = 999f;
		stagetime[3] = 999f;
		BinaryWriter writer;
		writer = new BinaryWriter (new FileStream(save_path,FileMode.OpenOrCreate));
		writer.Write('B');
		writer.Write('R');
		writer.Write('G');
		writer.Write('S');
		writer.Write('A');
		writer.Write('V');
		writer.Write('E');
		writer.Write((short)276);
		writer.Write (999f);
		writer.Write (999f);
		writer.Write (999f);
		writer.Write (999f);
		writer.Close ();
		writer.Dispose ();
	}

	// セーブデータ読み込み
	void SaveDataRead() {
		BinaryReader reader;
		reader = new BinaryReader (new FileStream (save_path, FileMode.Open));
		char[] check = reader.ReadChars(7);
		// ヘッダチェック
		if (check [0] == 'B' && check [1] == 'R' && check [2] == 'G' && check [3] == 'S' && check [4] == 'A' && check [5] == 'V' && check [6] == 'E') {
			short version = reader.ReadInt16 ();
			// バージョンチェック
			if(version<256 || version >276){
				reader.Close ();
				reader.Dispose ();
				Application.Quit ();
				return;
			}
			stagetime [0] = reader.ReadSingle ();
			stagetime [1] = reader.ReadSingle ();
			stagetime [2] = reader.ReadSingle ();
			stagetime [3] = reader.ReadSingle ();
			reader.Close ();
			reader.Dispose ();
		} else {
			reader.Close ();
			reader.Dispose ();
			Application.Quit ();
		}
	}

	// 起動
	void Start () {
		if (File.Exists (save_path) == false) {
			SaveDataCreate ();
		} else {
			SaveDataRead();
		}
		// Find only locates active objects; each load of the title lays out TimeReset active again.
		GameObject.Find ("TimeReset").SetActive(false);
		// F2 renders the default 999 as 999.00.
		GameObject.Find ("StageTime1").GetComponent<Text> ().text = "最速タイム:" + stagetime[0].ToString ("F2") + "秒";
		GameObject.Find ("StageTime2").GetComponent<Text> ().text = "最速タイム:" + stagetime[1].ToString ("F2") + "秒";
		GameObject.Find ("StageTime3").GetComponent<Text> ().text = "最速タイム:" + stagetime[2].ToString ("F2") + "秒";
		GameObject.Find ("StageTime4").GetComponent<Text> ().text = "最速タイム:" + stagetime[3].ToString ("F2") + "秒";
	}
}

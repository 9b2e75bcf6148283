/*
 * Loads one of the four stage scenes by name, or resets all best-time records and refreshes the
 * four on-screen labels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene_Controller : MonoBehaviour {
	public void Stage1() {
		SceneManager.LoadScene ("Stage1");
	}

	public void Stage2() {
		SceneManager.LoadScene ("Stage2");
	}

	public void Stage3() {
		SceneManager.LoadScene ("Stage3");
	}

	public void Stage4() {
		SceneManager.LoadScene ("Stage4");
	}

	public void SaveDataReset() {
		// This resets the PlayerPrefs keys, which the times shown afterward come from, and through
		// TitleScreen_Controller the records in save.dat and the loaded times the stages compare.
		PlayerPrefs.SetFloat ("Oblarel_BallRollGame_Stage1Time", 999f);
		PlayerPrefs.SetFloat ("Oblarel_BallRollGame_Stage2Time", 999f);
		PlayerPrefs.SetFloat ("Oblarel_BallRollGame_Stage3Time", 999f);
		PlayerPrefs.SetFloat ("Oblarel_BallRollGame_Stage4Time", 999f);
		PlayerPrefs.Save ();
		// FindObjectOfType returns null when the scene has no TitleScreen_Controller, so this
		// reset only works from the title scene.
		FindObjectOfType<TitleScreen_Controller> ().SaveDataCreate ();

		// The −1 fallback shows only when a key is absent; right after the writes above, each
		// label reads 999.00.
		float loadtime1 = PlayerPrefs.GetFloat ("Oblarel_BallRollGame_Stage1Time", -1f);
		float loadtime2 = PlayerPrefs.GetFloat ("Oblarel_BallRollGame_Stage2Time", -1f);
		float loadtime3 = PlayerPrefs.GetFloat ("Oblarel_BallRollGame_Stage3Time", -1f);
		float loadtime4 = PlayerPrefs.GetFloat ("Oblarel_BallRollGame_Stage4Time", -1f);

		GameObject.Find ("StageTime1").GetComponent<Text> ().text = "最速タイム:" + loadtime1.ToString ("F2") + "秒";
		GameObject.Find ("StageTime2").GetComponent<Text> ().text = "最速タイム:" + loadtime2.ToString ("F2") + "秒";
		GameObject.Find ("StageTime3").GetComponent<Text> ().text = "最速タイム:" + loadtime3.ToString ("F2") + "秒";
		GameObject.Find ("StageTime4").GetComponent<Text> ().text = "最速タイム:" + loadtime4.ToString ("F2") + "秒";
	}
}

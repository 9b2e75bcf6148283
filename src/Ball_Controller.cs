/*
 * Rolls a physics ball with the Horizontal and Vertical input axes, keeps the camera at a fixed
 * offset from it, times the run and detects the goal by distance. Each frame, Update runs these
 * steps in order: movement (only while a collision keeps grounded true and before the goal), a
 * reload of the current scene after more than two seconds with no ground below and no contact,
 * then a one-time goal step. The goal step freezes the ball, saves through
 * TitleScreen_Controller's static stagetime array and returns to the title two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class Ball_Controller : MonoBehaviour {
	// グラウンド判定
	bool grounded;

	// グラウンド保持時間
	float lastGroundedTime;

	// ゴール判定
	bool goalflag;

	// 現在の時間
	float nowtime;

	// ゴール時の時間
	float goaltime;

	// ゴール後画面遷移タイミング測定用
	float goaltime2;

	// ゲームオブジェクトのあれこれ
	GameObject ball_camera;
	GameObject obj_timer;
	GameObject obj_goal;
	GameObject obj_finishimage;

	// ステージ番号
	public int stageid;

	void Start () {
		BallInit ();
	}

	void Update () {
		// 前後左右移動
		if (grounded == true && goalflag == false) {
			// The axes are negated and scaled by frame time, so at 60 fps a full press (1 × 0.0167
			// × 120) pushes about −2 along world x.
			float keyx = -Input.GetAxis ("Horizontal") * Time.deltaTime * 120.0f;
			float keyz = -Input.GetAxis ("Vertical") * Time.deltaTime * 120.0f;
			GetComponent<Rigidbody> ().AddForce (keyx, 0, keyz);
		}

		// ステージやり直し（逃げ道）
		if (Input.GetKey ("t")) {
			SceneManager.LoadScene ("titlescreen");
		}

		// グラフィックオプション
		if (Input.GetKey ("q") && Input.GetKey ("1")) {
			// The second argument applies expensive changes as well; q with 1 to 4 picks quality
			// index 0 to 3, and if several digits are held each check runs in order, so the
			// highest wins.
			QualitySettings.SetQualityLevel(0, true);
		}
		if (Input.GetKey ("q") && Input.GetKey ("2")) {
			QualitySettings.SetQualityLevel(1, true);
		}
		if (Input.GetKey ("q") && Input.GetKey ("3")) {
			QualitySettings.SetQualityLevel(2, true);
		}
		if (Input.GetKey ("q") && Input.GetKey ("4")) {
			QualitySettings.SetQualityLevel(3, true);
		}

		// カメラ追従
		ball_camera.transform.position = transform.position;
		ball_camera.transform.position += new Vector3 (0.0f, 3.0f, 5.0f);

		// 地面に接しているとき、所定の位置に記録を残して記録が２秒より長い場合はステージ再実行
		if (Physics.Raycast (transform.position, -Vector3.up, 20f)) {
			lastGroundedTime = Time.time;
		}
		if ((Time.time - lastGroundedTime) > 2.0f) {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}

		// ゴール判定して色々
		if (FinishObjectHitCheck () == true && goalflag == false) {
			// goalflag gates this block, so the save runs once per run; after it, TimeCounter
			// stops adding and movement input is ignored.
			obj_finishimage.GetComponent<RawImage> ().enabled = true;
			GetComponent<Rigidbody> ().velocity = Vector3.zero;
			GetComponent<Rigidbody> ().freezeRotation = true;
			goalflag = true;
			goaltime = nowtime;
			SaveDataWrite ();
			goaltime2 = Time.time;
		}

		// ゴール後、２秒経過したらタイトルに戻る
		if (goalflag == true && (Time.time - goaltime2) > 2.0f) {
			SceneManager.LoadScene ("TitleScreen");
		}

		// 時間計測
		TimeCounter ();
	}

	// 接地判定
	void OnCollisionStay() {
		// This fires for contact with any collider, not only floors, and re-enables the rotation
		// that the goal step froze.
		grounded = true;
		lastGroundedTime = Time.time;
		GetComponent<Rigidbody> ().freezeRotation = false;
	}

	// 接地判定
	void OnCollisionExit() {
		grounded = false;
	}

	// セーブデータに記録を残す
	void SaveDataWrite() {
		BinaryWriter writer;
		// The file is not truncated; each write rewrites the 7-char header and 2-byte version, and a
		// faster time the four floats, at the same offsets.
		writer = new BinaryWriter (new FileStream ("save.dat", FileMode.OpenOrCreate));
		writer.Write('B');
		writer.Write('R');
		writer.Write('G');
		writer.Write('S');
		writer.Write('A');
		writer.Write('V');
		writer.Write('E');
		writer.Write((short)276);
		// stagetime holds the best times that TitleScreen_Controller read or created, so a stage's
		// time is written only when it beats that record, e.g. 41.2 against the default 999; a
		// stageid outside 0 to 3 writes no times.
		if (stageid == 0 && goaltime < TitleScreen_Controller.stagetime[0]) {
			writer.Write (goaltime);
			writer.Write (TitleScreen_Controller.stagetime[1]);
			writer.Write (TitleScreen_Controller.stagetime[2]);
			writer.Write (TitleScreen_Controller.stagetime[3]);
		}
		if (stageid == 1 && goaltime < TitleScreen_Controller.stagetime[1]) {
			writer.Write (TitleScreen_Controller.stagetime[0]);
			writer.Write (goaltime);
			writer.Write (TitleScreen_Controller.stagetime[2]);
			writer.Write (TitleScreen_Controller.stagetime[3]);
		}
		if (stageid == 2 && goaltime < TitleScreen_Controller.stagetime[2]) {
			writer.Write (TitleScreen_Controller.stagetime[0]);
			writer.Write (TitleScreen_Controller.stagetime[1]);
			writer.Write (goaltime);
			writer.Write (TitleScreen_Controller.stagetime[3]);
		}
		if (stageid == 3 && goaltime < TitleScreen_Controller.stagetime[3]) {
			writer.Write (TitleScreen_Controller.stagetime[0]);
			writer.Write (TitleScreen_Controller.stagetime[1]);
			writer.Write (TitleScreen_Controller.stagetime[2]);
			writer.Write (goaltime);
		}
		writer.Close ();
		writer.Dispose ();
	}

	// オブジェクトの取得など関連処理を集めた
	void BallInit() {
		nowtime = 0.0f;
		goaltime = 0.0f;
		goaltime2 = 0.0f;
		grounded = false;
		goalflag = false;
		lastGroundedTime = 0.0f;
		ball_camera = GameObject.Find ("Main Camera");
		obj_timer = GameObject.Find ("Time");
		obj_goal = GameObject.Find ("FinishObject");
		obj_finishimage = GameObject.Find ("FinishImage");
	}

	// 時間を計測する
	void TimeCounter() {
		if (goalflag == false) {
			nowtime += Time.deltaTime;
		}
		// F2 rounds to two decimals, so 12.3456 shows as 12.35.
		obj_timer.GetComponent<Text> ().text = "タイム:" + nowtime.ToString ("F2");
	}

	// ゴールしたかどうか距離で判定
	bool FinishObjectHitCheck() {
		float x = transform.position.x - obj_goal.transform.position.x;
		float y = transform.position.y - obj_goal.transform.position.y;
		float z = transform.position.z - obj_goal.transform.position.z;
		float dis = Mathf.Sqrt (x * x + y * y + z * z);
		// judge is non-negative exactly when dis is at most 2: dis 1.5 gives 0.25 and counts as
		// the goal, while dis 2.5 gives −0.25.
		float judge = (2f - dis) / 2f;
		if (judge >= 0f) {
			return true;
		} else {
			return false;
		}
	}
}

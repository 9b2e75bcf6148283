/*
 * Spins up to six scene cubes, named RotateCube1 to RotateCube6, about their y axis with physics
 * torque. Start looks up each name, stops and straightens each cube that exists and sets its flag.
 * Update then pushes only the flagged cubes, so a stage can hold any subset of them.
 */
using UnityEngine;

public class Object_Controller : MonoBehaviour {
	bool RotateCube1;
	bool RotateCube2;
	bool RotateCube3;
	bool RotateCube4;

	bool RotateCube5;
	bool RotateCube6;

	GameObject Obj_RotateCube1;
	GameObject Obj_RotateCube2;
	GameObject Obj_RotateCube3;
	GameObject Obj_RotateCube4;

	GameObject Obj_RotateCube5;
	GameObject Obj_RotateCube6;

	void Start () {
		RotateCube1 = RotateCube2 = RotateCube3 = RotateCube4 = RotateCube5 = RotateCube6 = false;
		// A missing cube leaves its flag false, which keeps Update from using the null reference.
		if (GameObject.Find ("RotateCube1") != null) {
			Obj_RotateCube1 = GameObject.Find ("RotateCube1");
			Obj_RotateCube1.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			Obj_RotateCube1.transform.eulerAngles = Vector3.zero;
			RotateCube1 = true;
		}
		if (GameObject.Find ("RotateCube2") != null) {
			Obj_RotateCube2 = GameObject.Find ("RotateCube2");
			Obj_RotateCube2.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			Obj_RotateCube2.transform.eulerAngles = Vector3.zero;
			RotateCube2 = true;
		}
		if (GameObject.Find ("RotateCube3") != null) {
			Obj_RotateCube3 = GameObject.Find ("RotateCube3");
			Obj_RotateCube3.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			Obj_RotateCube3.transform.eulerAngles = Vector3.zero;
			RotateCube3 = true;
		}
		if (GameObject.Find ("RotateCube4") != null) {
			Obj_RotateCube4 = GameObject.Find ("RotateCube4");
			Obj_RotateCube4.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			Obj_RotateCube4.transform.eulerAngles = Vector3.zero;
			// This caps spin at 3.5 radians per second for cubes 4 to 6; cubes 1 to 3 keep
			// whatever limit their Rigidbody already has.
			Obj_RotateCube4.GetComponent<Rigidbody> ().maxAngularVelocity = 3.5f;
			RotateCube4 = true;
		}

		if (GameObject.Find ("RotateCube5") != null) {
			Obj_RotateCube5 = GameObject.Find ("RotateCube5");
			Obj_RotateCube5.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			Obj_RotateCube5.transform.eulerAngles = Vector3.zero;
			Obj_RotateCube5.GetComponent<Rigidbody> ().maxAngularVelocity = 3.5f;
			RotateCube5 = true;
		}
		if (GameObject.Find ("RotateCube6") != null) {
			Obj_RotateCube6 = GameObject.Find ("RotateCube6");
			Obj_RotateCube6.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			Obj_RotateCube6.transform.eulerAngles = Vector3.zero;
			Obj_RotateCube6.GetComponent<Rigidbody> ().maxAngularVelocity = 3.5f;
			RotateCube6 = true;
		}
	}

	void Update () {
		if (RotateCube1 == true) {
			// Torque is added every frame, so each cube speeds up until its angular velocity limit
			// holds it; odd-numbered cubes turn toward +y and even-numbered ones toward −y, at
			// equal strength.
			Obj_RotateCube1.GetComponent<Rigidbody> ().AddTorque (0.0f, 500.0f, 0.0f);
		}
		if (RotateCube2 == true) {
			Obj_RotateCube2.GetComponent<Rigidbody> ().AddTorque (0.0f, -500.0f, 0.0f);
		}
		if (RotateCube3 == true) {
			Obj_RotateCube3.GetComponent<Rigidbody> ().AddTorque (0.0f, 500.0f, 0.0f);
		}
		if (RotateCube4 == true) {
			Obj_RotateCube4.GetComponent<Rigidbody> ().AddTorque (0.0f, -500.0f, 0.0f);
		}

		if (RotateCube5 == true) {
			Obj_RotateCube5.GetComponent<Rigidbody> ().AddTorque (0.0f, 500.0f, 0.0f);
		}
		if (RotateCube6 == true) {
			Obj_RotateCube6.GetComponent<Rigidbody> ().AddTorque (0.0f, -500.0f, 0.0f);
		}
	}
}

/*
 * Moves the player in the x-z plane from input while alive, keeping it inside a box of plus or
 * minus xBound and zBound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerMove : MonoBehaviour {
	public float speed = 10.0f;
	public float xBound = 10.0f;
	public float zBound = 20.0f;
	public GameObject spawn;
	// Use this for initialization
	void Start () {

		gameObject.transform.position = spawn.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (!playerHealth.IsDead())
		{
			Move ();
		}

	}

	void Move(){

		float xMove = Input.GetAxis ("Horizontal");
		float zMove = Input.GetAxis ("Vertical");
		Vector3 movement;

		// Movement is negated, so x minus xMove times speed is the next position. A step that
		// would leave the box is dropped for that axis.
		if (transform.position.x - xMove * speed > xBound) {
			xMove = 0;
		}
		if (transform.position.x - xMove * speed < -xBound) {
			xMove = 0;
		}
		if (transform.position.z - zMove * speed > zBound) {
			zMove = 0;
		}
		if (transform.position.z - zMove * speed < -zBound) {
			zMove = 0;
		}
		movement = new Vector3 (-xMove, 0, -zMove);
		transform.Translate (movement*speed, Space.World);
	}
}

/*
 * Reloads scene0 whenever the Jump button is held during a frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class endGameManager : MonoBehaviour {

	void Update () {
		if (Input.GetButton("Jump"))
		{
            Application.LoadLevel("scene0");
		}		
	}
}

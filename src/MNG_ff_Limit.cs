/*
 * Keeps the player between two markers by clearing MoveLeft past the left one, clearing MoveRight
 * past the right one, and restoring both in between.
 */
using UnityEngine;

public class MNG_ff_Limit : MonoBehaviour {
	public	MNG_ff_Player Player;
	public Transform LimitLeft;
	public Transform LimitRight;
	// Use this for initialization

	void Start () {
		Player = GetComponent<MNG_ff_Player> ();
	}

	// Update is called once per frame
	void Update () {
		// Exactly on a marker no branch matches, and the flags keep their last values.
		if (gameObject.transform.position.x < LimitLeft.transform.position.x) {
			Player.MoveLeft = false;
		} else if (gameObject.transform.position.x > LimitLeft.transform.position.x &&
		    gameObject.transform.position.x < LimitRight.transform.position.x) {
			Player.MoveLeft = true;
			Player.MoveRight = true;
		
		} else if (gameObject.transform.position.x > LimitRight.transform.position.x) {
			Player.MoveRight = false;
		}
	}
}

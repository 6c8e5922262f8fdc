/*
 * Kills the fireflies player when this enemy drops below y = -2.9 or touches the player, and
 * removes one of two overlapping enemies. IsPlayerDeath makes the fall check fire once. OnDisable
 * clears both flags so a reused pooled enemy starts fresh.
 */
using UnityEngine;

public class CYVIDOR_ff_CheckPlayerDie : MonoBehaviour {

	public bool IsPlayerDeath;
	GameObject FlyPlayer;
	public bool isCollision;
	public void setonstart()
	{
		isCollision = false;
		IsPlayerDeath = false;
		FlyPlayer = GameObject.FindGameObjectWithTag ("FIREFLIES");
	}
	void Start () {
		FlyPlayer = GameObject.FindGameObjectWithTag ("FIREFLIES");
	}

	// Update is called once per frame
	void Update () {
		if (!IsPlayerDeath) {
			if (transform.position.y < - 2.9f) {
				FlyPlayer = GameObject.FindGameObjectWithTag ("FIREFLIES");
				FlyPlayer.GetComponent<MNG_ff_HealPlayer> ().PlayerDeath ();
				IsPlayerDeath = true;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag ("BulletEnemy_fireflies")) {
			if(!isCollision)
			{
				other.gameObject.GetComponent<CYVIDOR_ff_CheckPlayerDie>().isCollision = true;
				this.gameObject.transform.parent = null;
				this.gameObject.SetActive (false);
			}
			if(isCollision && other.gameObject.GetComponent<CYVIDOR_ff_CheckPlayerDie>().isCollision)
			{
				this.gameObject.transform.parent = null;
				this.gameObject.SetActive (false);
			}
		}
		if (other.gameObject.CompareTag ("FIREFLIES")) {
			other.gameObject.GetComponent<MNG_ff_HealPlayer> ().PlayerDeath ();
			IsPlayerDeath = true;
		}
	}
	void OnDisable()
	{
		isCollision = false;
		IsPlayerDeath = false;
	}
}

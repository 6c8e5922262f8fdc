/*
 * Handles the fireflies player's death. PlayerDeath stops input and sets the death flags,
 * FixedUpdate then plays the death effect once, and after one second the coroutine stops grid
 * movement and reports the death to ManagePlayer. Disabling the object resets its position, the
 * once-only guard and the player state.
 */
using UnityEngine;
using System.Collections;
public class MNG_ff_HealPlayer : MonoBehaviour {
	public Transform[] ArrPos;
	MNG_ff_Player _Player;
	public ManagePlayer _Manage;
	public GameObject EffectDeath;
	GridtoMove _Grid;
	public int count;
	public bool isdeath;
	Vector2 pos;
	// Use this for initialization
	void Start () {

		isdeath = false;
		count = 0;
		_Player = GetComponent<MNG_ff_Player> ();
		_Grid = GetComponent<GridtoMove> ();
		pos = transform.position;
	}
	public void setonStart()
	{
		transform.position=pos;
		count = 0;
		isdeath = false;
		_Player = GetComponent<MNG_ff_Player> ();
		_Player.SetonStart ();
		_Grid = GetComponent<GridtoMove> ();
	}
	public void OnDisable()
	{
		setonStart ();
	}
	void FixedUpdate()
	{
		// count makes this run once per death; it returns to 0 only in setonStart.
		if (isdeath && count == 0) {
			EffectDeath.transform.position = transform.position;
			StartCoroutine (ActiveEffectDeath ());	
			count = 1;
		}
	}

	void ActiveEff()
	{
		_Grid.isMoving = false;
		_Grid.input = Vector2.zero;
		_Manage.Name_GameMini = "FIREFLIES";
		_Manage.PlayerIsdied = true;
		_Manage.ControlDieUpdate ();
	}
	IEnumerator ActiveEffectDeath()
	{
		EffectDeath.SetActive (true);
		yield return new WaitForSeconds (1f);
		EffectDeath.SetActive (false);
		ActiveEff ();
	}
	public void PlayerDeath()
	{
		_Player.canmove = false;
		isdeath = true;
		_Player.isdeath = true;

	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag ("BulletEnemy") || other.gameObject.CompareTag ("Enemy")) {
			PlayerDeath ();
		}
	}
}

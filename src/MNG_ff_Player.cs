/*
 * Reads horizontal input and the fire button each physics step for the fireflies player. It clamps
 * sideways movement by the MoveLeft and MoveRight flags that MNG_ff_Limit sets, and fires through
 * Shoot on a timeAttack cooldown. On death it zeroes input and keeps the enemy spawner stopped;
 * SetonStart undoes this for a new round.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MNG_ff_Player : MonoBehaviour {

	private Shoot _Shoot;
	private GridtoMove _Move;
	public bool MoveLeft = true;
	public bool MoveRight = true;
	public bool CanAttack = true ;
	public bool isdeath;
	public GameObject ManageEnemy;
	public float timeAttack = 1f;
	public bool canmove = true;
	public MNG_ff_HealPlayer _Health;
	Vector2 FireMove = Vector2.zero;
	static Vector2 Startpos = Vector2.zero;
	void Start () {
		Soundmove = SoundFire = true;
		Startpos = transform.position;
		_Move = GetComponent<GridtoMove> ();
		_Shoot = GetComponent<Shoot> ();
		_Health = GetComponent<MNG_ff_HealPlayer> ();
	}
	public void SetonStart()
	{
		// Restarts enemy spawning, which FixedUpdate stops while isdeath is set.
		ManageEnemy.GetComponent<CYVIDOR_ff_ManageEnemy>()._IsStop = false;
		this.GetComponent<SpriteRenderer> ().enabled = true;
		_Move = GetComponent<GridtoMove> ();
		_Shoot = GetComponent<Shoot> ();
		this.canmove = this.CanAttack = this.MoveRight = this.MoveLeft = true;
		_Move.isMoving = false;
		_Move.input = Vector2.zero;
		isdeath = false;
		_Health.isdeath = false;
		Soundmove = SoundFire = true;
	}
	public bool Soundmove{ get; set;}
	public bool SoundFire{ get; set;}
	IEnumerator DelaySoundmove()
	{
		Soundmove = false;
		// The sound cooldowns use unscaled real time, while the attack cooldown below uses scaled
		// time.
		yield return new WaitForSecondsRealtime (0.5f);
		Soundmove = true;
	}

	IEnumerator DelaySound()
	{
		SoundFire = false;
		yield return new WaitForSecondsRealtime (0.15f);
		SoundFire = true;
	}


	void FixedUpdate () {

		if (!isdeath) {

			FireMove = new Vector2 (CnControls.CnInputManager.GetAxis ("Horizontal"), 0);
			if (MoveLeft == false) {	
				if (FireMove.x < 0) {
					FireMove.x = 0;
				}
			} else if (MoveRight == false) {
				if (FireMove.x > 0) {
					FireMove.x = 0;
				}
			}   
			// When canmove is false, the grid keeps its last input.
			if (canmove) {
				_Move.input = FireMove;

			}
			if (_Move.input != Vector2.zero && Soundmove == true) {
				SoundManager.PlaySFX(SoundManager.Load("move"));
				StartCoroutine (DelaySoundmove ());
			}
			if (CnControls.CnInputManager.GetButton ("Fire1")||Input.GetKey(KeyCode.Space)) {
				if (CanAttack == true) {	
					// Shots fire only when the grid is not mid-step, and each shot blocks further
					// shots for timeAttack seconds.
					if (SoundFire == true && !_Move.isMoving) {
						SoundManager.PlaySFX (SoundManager.Load("shoot"));
						StartCoroutine (DelaySound ());
					}
					if (!_Move.isMoving) {
						_Shoot._FlyShot ();
						StartCoroutine (DelayAttack (timeAttack));
					}
				}
			}

		} else {
			_Move.input = Vector2.zero;
			ManageEnemy.GetComponent<CYVIDOR_ff_ManageEnemy> ()._IsStop = true;
		}
	}
	IEnumerator DelayAttack(float timeAttack)
	{
		CanAttack = false;
		yield return new WaitForSeconds (timeAttack);
		CanAttack = true;
	}
}

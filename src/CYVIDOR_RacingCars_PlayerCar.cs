/*
 * Moves a player car sideways on a grid from the horizontal input axis, limits which way it may go
 * by its x position, and turns the fire button into a speed-up flag that is pushed to the game
 * controller every physics step. Touching an Enemy or Barrier trigger marks it dead, after which
 * input is ignored. SetonStart and OnDisable return it to its start position.
 */
using UnityEngine;
using System.Collections;

public class CYVIDOR_RacingCars_PlayerCar : MonoBehaviour {

	public GridtoMove _GridMove;
	public Vector2 CarsMove = Vector2.zero;
	public bool MoveLeft = true;
	public bool MoveRight = true;
	public bool Canmove = true;
	public bool isdeath;
	public GameObject _GameControl;
	public bool IsSpeedUp;
	public GameObject EffectDeath;
	private Vector2 StartPos = Vector2.zero;
	public bool CanSoundFire = true;
	public bool CanSoundMove = true;
	// Use this for initialization
	void Start () {
		StartPos = transform.position;
		CanSoundFire =  CanSoundMove = true;
		_GridMove = GetComponent<GridtoMove> ();
		if (transform.position.x >= 0.85f) {
			MoveRight = false;
		} else {
			MoveRight = true;
		}
		if (transform.position.x <= 3.5f) {
			MoveLeft = false;
		} else {
			MoveLeft = true;
		}
	}
	public void SetonStart()
	{
		transform.position = StartPos;
		_GridMove = GetComponent<GridtoMove> ();
		isdeath = false;
		_GridMove.isMoving = false;
		MoveLeft = MoveRight = false;
		Canmove = true;
		CanSoundFire =  CanSoundMove = true;
		if (transform.position.x >= 0.85f) {
			MoveRight = false;
		} else {
			MoveRight = true;
		}
		if (transform.position.x <= 3.5f) {
				MoveLeft = false;
			} else {
				MoveLeft = true;
			}
	}
	public void _canmove(bool state)
	{
		Canmove = state;
	}
	IEnumerator DelayEffect()
	{
		CanSoundFire = false;
		yield return new WaitForSeconds (0.5f);
		CanSoundFire = true;
	}
	IEnumerator DelayEffectmove()
	{
		CanSoundMove = false;
		yield return new WaitForSeconds (0.5f);
		CanSoundMove = true;
	}
	void OnDisable()
	{
		transform.position = StartPos;
	}
	void FixedUpdate()
	{
		if (!isdeath) {
		
			CarsMove = new Vector2(CnControls.CnInputManager.GetAxis("Horizontal"), 0);
			if (Canmove && CarsMove != Vector2.zero) {
				// Each coroutine clears its flag for 0.5 s, so holding input plays at most one
				// sound per half second.
				if(CanSoundMove)
				{
					SoundManager.PlaySFX(SoundManager.Load("move"));
					StartCoroutine(DelayEffectmove());
				}

				// MoveLeft is tested first, so with the bounds below the net effect is this: at x
				// ≤ 3.5 leftward input is dropped, and above 3.5 rightward input is dropped. At x
				// = 2 both flags are false, but only the left clamp applies.
				if (MoveLeft == false) {
					if (CarsMove.x < 0) {
						CarsMove.x = 0;

					}
				} else if (MoveRight == false) {
					if (CarsMove.x > 0) {
						CarsMove.x = 0;
					}
				}
				_GridMove.input = CarsMove;
			} else {
				_GridMove.input = Vector2.zero;
			}

			if(CnControls.CnInputManager.GetButton("Fire1")||Input.GetKey (KeyCode.Space))
			{
				if(CanSoundFire)
				{
					SoundManager.PlaySFX(SoundManager.Load("tankShot"));
					StartCoroutine(DelayEffect());
				}

				IsSpeedUp = true;
			}
			else
			{
				IsSpeedUp = false;
			}

			if (transform.position.x >= 0.85f) {
				MoveRight = false;
			} else {
				MoveRight = true;
			}
			if (transform.position.x <= 3.5f) {
				MoveLeft = false;
			} else {
				MoveLeft = true;
			}

		}
		// This runs even after death, so the controller keeps the last speed-up value.
		_GameControl.GetComponent<CYVIDOR_RacingCars_GameControl> ().isSpeedUp = IsSpeedUp;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag ("Enemy") ||other.gameObject.CompareTag("Barrier")) {
			// Only positions the death effect; it is not activated here.
			EffectDeath.transform.position = transform.position;
			isdeath = true;
			Canmove = false;
		}

	}
}

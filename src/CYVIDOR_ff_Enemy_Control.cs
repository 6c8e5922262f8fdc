/*
 * Pushes its GridtoMove straight down at movespeed every frame unless Stop is set, in which case
 * input is zeroed. SetonStart readies a reused enemy: it resets the death checker if one is
 * present, clears the moving state and re-enables every child of _Anim.
 */
using UnityEngine;
using System.Collections;

public class CYVIDOR_ff_Enemy_Control : MonoBehaviour {
	GridtoMove _Move;
	public bool Stop;
	/// <summary>
	/// Overwritten for all active enemies by CYVIDOR_ff_ManageEnemy.EnemySpeed.
	/// </summary>
	public float movespeed = 3f;
	public float _DelayMove = 5f;
	public GameObject _Anim;
	void Start () {
		if (GetComponent<CYVIDOR_ff_CheckPlayerDie> () != null) {
			GetComponent<CYVIDOR_ff_CheckPlayerDie>().setonstart();
		}
		
		_Move = GetComponent<GridtoMove> ();
	}
	public void SetonStart()
	{
		if (GetComponent<CYVIDOR_ff_CheckPlayerDie> () != null) {
			GetComponent<CYVIDOR_ff_CheckPlayerDie>().setonstart();
		}
		_Move = GetComponent<GridtoMove> ();
		Stop = false;
		_Move.isMoving = false;
		if (_Anim != null) {
			for (int i = 0; i < _Anim.transform.childCount; i++) {
				_Anim.transform.GetChild (i).gameObject.SetActive (true);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if (!Stop) {
			_Move.moveSpeed = movespeed;
			_Move.input = Vector2.down;
		} else {
			_Move.input = Vector2.zero;
		}
		}

	IEnumerator	DelayMove(float time)
	{
		Stop = true;
		yield return new WaitForSeconds (time);
		Stop = false;
	}
}

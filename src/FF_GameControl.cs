/*
 * Raises difficulty by score. Each time the stored score passes the next multiple of 100, enemy
 * descent speed rises by Addspeed, the row spawn interval shrinks toward 0.5, and the level is
 * saved and announced with a sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Singleton;

public class FF_GameControl : MonoBehaviour {

	public List<GameObject> ListObj;

	public int TotalSpeed;
	public float timeSpeedUp = 20f;
	public float speede = 0.1f;
	public float Addspeed = 0.25f;
	public float counttimespeedup = 0f;
	public CYVIDOR_ff_ManageEnemy ManagerEnemy;
	public MoveParrentEnem _MoveParen;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// At most one level per frame: with TotalSpeed at 2, a score of 201 raises it to 3, and
		// the next step needs more than 300.
		if (Singleton<StorageLocal>.Instance.Score > 100 * TotalSpeed) {
			speede += Addspeed;
			TotalSpeed++;
			if (ManagerEnemy.timeActive > 0.5f) {
				ManagerEnemy.timeActive -= 0.1f;
			} else {
				ManagerEnemy.timeActive = 0.5f;
			}
			Singleton<StorageLocal>.Instance._SetSpeedByGame (StorageLocal.TypeGame.FireFlies,TotalSpeed);
			counttimespeedup = 0f;
			SoundManager.PlaySFX(SoundManager.Load("levelup"));
		}
		_MoveParen.Speed = speede;
		counttimespeedup += Time.deltaTime;
	}
	void OnDisable()
	{
		TotalSpeed = 0;
		speede = 0.1f;
	}
}

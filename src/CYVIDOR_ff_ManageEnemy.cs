/*
 * Spawns falling enemies from a pool on two timers. Every timeActive seconds it fills a row at
 * every spawn point with random points left open, and every timeactiveEnem2 seconds it adds one
 * enemy at a random point. _IsStop pauses both timers. The player sets it on death and clears it
 * on reset, and the game controller shortens timeActive as the score rises.
 */
using UnityEngine;
using System.Collections.Generic;

public class CYVIDOR_ff_ManageEnemy : MonoBehaviour {
	public ObjectPool obj;
	public GameObject[] ListObj;
	public int NumberEnemyActive = 5;
	public float countime = 2f;
	public float timeActive = 2f;
	public float timeactiveEnem2 = 4f;
	public Transform[] ListPostEnemy;
	public int NumberEnemy;
	public GameObject ParrentEnem;
	public bool _IsStop;
	public bool CanActive = true;
	int _Random;
	public string NamePref;
	public string NamePref2;
	public float countTimeActiveE2;
	public List<GameObject> listtemp;
	// Use this for initialization
	void Start () {
		obj = GameObject.Find ("ObjectPooled").GetComponent<ObjectPool> ();
	}
	void OnDisable()
	{
		// Restores the row interval that the game controller lowers during play.
		timeActive = 1.5f;
	}
	void FixedUpdate()
	{
		if (!_IsStop) {
			if (countime > timeActive) {
				SetupGameObject ();
				countime = 0f;
			}
			countime += Time.deltaTime;
			if (countTimeActiveE2 > timeactiveEnem2) {
				setupEnemy2 ();
				countTimeActiveE2 = 0f;
			}
			countTimeActiveE2 += Time.deltaTime;
		}
	}


	/// <summary>
	/// Returns true only when no spawn marker reports a collision; an empty list gives true.
	/// </summary>
	bool GetAllPosCollisionOther()
	{
		foreach (Transform a in ListPostEnemy) {
			if (a.GetComponent<CheckCollisionOtherObject> ().Collissioned) {
				return false;
			} 

		}
		return true;
	
	}
	public void EnemySpeed(float speed_)
	{
		// FindGameObjectsWithTag returns only active objects, so enemies spawned later keep their
		// own movespeed.
		ListObj = GameObject.FindGameObjectsWithTag ("BulletEnemy_fireflies");
		for (int i = 0; i < ListObj.Length; i++) {
			ListObj [i].GetComponent<CYVIDOR_ff_Enemy_Control> ().movespeed = speed_;
		}
	}

	public void setupEnemy2()
	{
		_Random = Random.Range (0, ListPostEnemy.Length);
		GameObject b =obj.GetObjectInPooled (NamePref2);
		b.transform.position = ListPostEnemy [_Random].position;
		b.SetActive (true);
	}

	void SetupGameObject()
	{

		List<GameObject> MyGameObj = new List<GameObject> ();
		// Int Random.Range excludes its maximum. With 5 spawn points there are 1 to 4 gaps drawn
		// from indices 0 to 3, so the last point is never a gap and enough distinct indices always
		// exist for the loop to end.
		int _NumberGaps = Random.Range (1, ListPostEnemy.Length);
		List<int> _Gaps = new List<int> ();
		for (int i = 0; i < _NumberGaps; i++) {
			int _Query = Random.Range (0, ListPostEnemy.Length-1);
			do
			{
				while (_Gaps.Contains (_Query)) {
				_Query = Random.Range (0, ListPostEnemy.Length-1);
				}
			} while (_Gaps.Contains (_Query));
			_Gaps.Add (_Query);
		}

		for (int i = 0; i < ListPostEnemy.Length; i++) {
			GameObject b = obj.GetObjectInPooled (NamePref);
			b.transform.parent = ParrentEnem.transform;
			b.transform.position = ListPostEnemy [i].transform.position;
			b.SetActive (true);
			b.GetComponent<CYVIDOR_ff_Enemy_Control> ().SetonStart();
			MyGameObj.Add(b);
		}
		// From the last spawn point back, so a removal from MyGameObj shifts only entries already
		// passed and index i is still spawn point i.
		for (int i = ListPostEnemy.Length - 1; i >= 0; i--) {
			for (int j = 0; j < _Gaps.Count; j++) {
				if (i == _Gaps [j]) {
					if (i < MyGameObj.Count) {
						if (MyGameObj [i] != null) {
							MyGameObj [i].gameObject.SetActive (false);
							MyGameObj.RemoveAt (i);
						}
					}

				}
			}
	
		}
		_Gaps.Clear ();
	}
}

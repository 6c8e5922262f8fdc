using UnityEngine;

/// <summary>
/// Holds player references for this mini-game; has no behaviour of its own.
/// </summary>
public class CYVIDOR_ff_Manage_Player : MonoBehaviour {
	public bool isdeath;
	public Transform[] ArrPos;
	public GameObject _Player;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}

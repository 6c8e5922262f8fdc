using UnityEngine;

/// <summary>
/// Drives the enemy parent straight down; Speed is pushed to GridtoMove every frame so outside
/// changes take effect at once.
/// </summary>
public class MoveParrentEnem : MonoBehaviour {

	GridtoMove _Grid;
	public float Speed = 0.25f;
	// Use this for initialization
	void Start () {
		_Grid = GetComponent<GridtoMove> ();

	}
	// Update is called once per frame
	void Update () {
		_Grid.input = new Vector2 (0f, -1);
		_Grid.moveSpeed = Speed;
	}
}

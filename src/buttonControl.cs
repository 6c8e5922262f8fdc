/*
 * Keeps one of four movement directions: each Move method sets its own flag and clears the other
 * three. Start fetches the GridMove from the object tagged Player. FindGameObjectWithTag returns
 * null when no object has that tag, and GetComponent on that null would throw.
 */
using UnityEngine;

public class buttonControl : MonoBehaviour {
	private GridMove _GridTank;
	bool isleft;
	bool isright;
	bool isup;
	bool isdown;
	// Use this for initialization
	void Start () {
		_GridTank = GameObject.FindGameObjectWithTag ("Player").GetComponent<GridMove> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isright) {
		} else {
		}
	}
	public void MoveRight(){
		print ("Zooo");
		isright = true;
		isleft = false;
		isdown = false;
		isup = false;

	}

	public void MoveLeft(){
		isleft = true;
		isright = false;
		isup = false;
		isdown = false;
	}
	public void MoveUp(){
		isup = true;
		isdown = false;
		isleft = false;
		isright = false;

	}

	public void MoveDown(){
		isdown = true;
		isup = false;
		isleft = false;
		isright = false;
	}

}

/*
 * Links a ChangeAlphaColor effect to the player tank's movement. While GridMove.isMoving is true,
 * the effect is stopped and its count is reset to 0 every frame. When the tank is idle, IsStop is
 * cleared so the effect runs.
 */
using UnityEngine;

public class dungnhapnhay : MonoBehaviour {

    public GameObject PlayerTank;
    private GridMove _Grid;
    private ChangeAlphaColor _Change;
    // Use this for initialization
    void Start () {
        _Grid = PlayerTank.GetComponent<GridMove>();
        _Change = GetComponent<ChangeAlphaColor>();
	}
	
	// Update is called once per frame
	void Update () {
        if (_Grid.isMoving) {
            _Change.count = 0;
            _Change.IsStop = true;
        } else
        {
            _Change.IsStop = false;
        }
	}
}

/*
 * Steers a tank on a GridtoMove component. While CheckCollisionPlayer reports something ahead, it
 * picks one of four headings at random on every physics step and clears Canmove; this class never
 * sets Canmove back to true. Otherwise, while Canmove holds, it feeds the current heading to
 * GridtoMove as a unit input. The sprite is turned to match the heading on every step, blocked or
 * not.
 */
using UnityEngine;

public class EnemyControlTank : MonoBehaviour {
    GridtoMove _GridMove;
    public bool Canmove=true;
    CheckCollisionPlayer _Check;
    public bool right;
    public bool left;
    public bool up;
    public bool down;
    public int stateRandom;
    // Use this for initialization
    void Start () {
        // The tank starts out heading right.
        right = true;
        left = down = up = false;
        _Check = GetComponent<CheckCollisionPlayer>();
        _GridMove = GetComponent<GridtoMove>();
    }
	
	void FixedUpdate () {
        if (_Check.CheckCollisionForward)
        {
            Canmove = false;
            // Random.Range with int arguments leaves out the upper bound, so stateRandom is 0 to 3
            // and the default branch is never taken.
            stateRandom = Random.Range(0,4);
            right = left = down = up = false;
            switch (stateRandom)
            {
                case 0:
                    left = true;
                    break;
                case 1:
                    right = true;
                    break;
                case 2:
                    up = true;
                    break;
                case 3:
                    down = true;
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (Canmove)
            {                
                if (left)
                {
                    _GridMove.input = new Vector2(-1, 0);
                }
                else if (right)
                {
                    _GridMove.input = new Vector2(1, 0);
                }
                else if (up)
                {
                    _GridMove.input = new Vector2(0, 1);
                }
                else if (down)
                {
                    _GridMove.input = new Vector2(0, -1);
                }
            }
        }
        
       
        // Up maps to 0 degrees, right to -90, left to 90 and down to 180 about z. When several
        // flags are true, right wins, then left, then up.
        if (right)
        {
            transform.rotation = Quaternion.Euler(0, 0, -90);
        }
        else if (left)
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
        else if (up)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if(down)
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
    }
}

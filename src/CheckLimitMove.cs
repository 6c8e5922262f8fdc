/*
 * Keeps a GridMove tank inside a rectangle and blocks directions at the edges that the tank has
 * reached, once per physics step. PosLimitUp gives the left x and top y, and PosLimitDown gives
 * the right x and bottom y. The blocks run one after another, so a later block can overturn an
 * earlier one. This script sets Col flags but never clears them; CheckCollisionPlayer and
 * CheckCollisionEnemy write them too.
 */
using UnityEngine;

public class CheckLimitMove : MonoBehaviour {
    public Transform PosLimitUp;
    public Transform PosLimitDown;
    private GridMove _Gridmove;
    // Use this for initialization
    void Start () {
        _Gridmove = GetComponent<GridMove>();
    }
	
	void FixedUpdate () {
        // Inside the vertical band, up and down are first allowed again. The edge checks further
        // down clear them again if the tank sits exactly on a limit.
        if (gameObject.transform.position.y <= PosLimitUp.position.y && gameObject.transform.position.y >= PosLimitDown.position.y)
        {
                _Gridmove.candown = true;
                _Gridmove.canup = true;
            
        }
        else if (gameObject.transform.position.x <= PosLimitUp.position.x && gameObject.transform.position.y >= PosLimitUp.position.y)
        {
            _Gridmove.canleft = false;
            _Gridmove.canup = false;
        }
        // t2 is the top-right corner: the right x from PosLimitDown with the top y from
        // PosLimitUp.
        Vector2 t2 = new Vector2(PosLimitDown.position.x,PosLimitUp.position.y);
        if (gameObject.transform.position.x >= t2.x && gameObject.transform.position.y >= t2.y)
        {
            _Gridmove.canright = false;
            _Gridmove.canup = false;
        }
        else if (gameObject.transform.position.x >= t2.x)
        {
            _Gridmove.canright = false;
        }
        else if (gameObject.transform.position.x >= PosLimitDown.position.x && gameObject.transform.position.y <= PosLimitDown.position.y)
        {
            _Gridmove.canright = false;
            _Gridmove.candown = false;
        }
        // t3 is the bottom-left corner, built the other way round.
        Vector2 t3 = new Vector2(PosLimitUp.position.x,PosLimitDown.position.y);
        if (gameObject.transform.position.x <= t3.x && gameObject.transform.position.y <= t3.y)
        {
            _Gridmove.canleft = false;
            _Gridmove.candown = false;
        }
        else if (gameObject.transform.position.y <= t3.y)
        {
            _Gridmove.candown = false;
            _Gridmove.ColDown = true;
        }
        // Horizontal pass: on or past the left edge blocks left, on or past the right edge blocks
        // right, and otherwise both are allowed again. For example, with edges at x = -3 and x =
        // 3, a tank at x = 3 gets canright false and ColRight true.
        if (gameObject.transform.position.x <= PosLimitUp.transform.position.x)
        {
            _Gridmove.canleft = false;
            _Gridmove.ColLeft = true;
        }
        else if (gameObject.transform.position.x >= PosLimitDown.transform.position.x)
        {
            _Gridmove.canright = false;
            _Gridmove.ColRight = true;
        }
        else if (gameObject.transform.position.x >= PosLimitUp.transform.position.x && gameObject.transform.position.x <= PosLimitDown.transform.position.x)
        {
            _Gridmove.canleft = true;
            _Gridmove.canright = true;
        }
        // The vertical pass uses the same inclusive comparisons, so standing exactly on the top
        // line already blocks up.
        if (gameObject.transform.position.y >= PosLimitUp.position.y)
        {
            _Gridmove.canup = false;
            _Gridmove.ColUp = true;
        }
        else if (gameObject.transform.position.y <= PosLimitDown.position.y)
        {
            _Gridmove.candown = false;
            _Gridmove.ColDown = true;
        }

    }
}

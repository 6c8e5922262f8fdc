using UnityEngine;
using CnControls;

/// <summary>
/// Brick Shot's paddle: moves along the bottom by the Horizontal axis, inside the walls at x 0.16 and 8.73 that
/// BS_CheckLeftRight bounces at, and sends a ball that comes down onto it, or stands on it, back up on a diagonal.
/// Its two ends are BS_ControlBallWhenCollisionCorner's.
/// </summary>
public class BS_Player : MonoBehaviour {
    public bool isdeath;
    private GridtoMove _Move;
    private Vector3 posStart;
    private float halfWidth;

    void Awake () {
        _Move = GetComponent<GridtoMove>();
        posStart = transform.position;
        halfWidth = GetComponent<BoxCollider2D>().size.x / 2;
    }

    public void SetOnStart () {
        isdeath = false;
        _Move.isMoving = false;
        _Move.input = Vector2.zero;
        transform.position = posStart;
    }

    void Update () {
        float h = isdeath ? 0 : CnInputManager.GetAxis("Horizontal");
        // A step of one cell must leave the paddle's ends inside the walls.
        if ((h < 0 && transform.position.x - halfWidth - _Move.gridSize < 0.16f) || (h > 0 && transform.position.x + halfWidth + _Move.gridSize > 8.73f)) {
            h = 0;
        }
        _Move.input = new Vector2(h, 0);
        GameObject ball = GameObject.FindGameObjectWithTag("BS_BALL");
        if (isdeath || ball == null) {
            return;
        }
        BS_Ball _Bsball = ball.GetComponent<BS_Ball>();
        Vector3 p = ball.transform.position;
        // The ball is on the paddle when it is in the row just above it and over its width.
        if (Mathf.Abs(p.x - transform.position.x) < halfWidth + 0.5f && p.y > transform.position.y && p.y <= transform.position.y + 1.01f) {
            if (_Bsball.isLeftDown) {
                _Bsball.Move(BS_Ball._MoveDirection.isleftUp);
            } else if (_Bsball.isrightDown || _Bsball.isdown) {
                _Bsball.Move(BS_Ball._MoveDirection.isrightUp);
            } else if (!(_Bsball.isStop || _Bsball.isup || _Bsball.isleftUp || _Bsball.isrightUp || _Bsball.isleft || _Bsball.isright)) {
                _Bsball.Move(Random.Range(0, 2) == 0 ? BS_Ball._MoveDirection.isleftUp : BS_Ball._MoveDirection.isrightUp);
            }
        }
    }
}

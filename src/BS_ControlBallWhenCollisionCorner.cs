/*
 * Turns the ball when it crosses either of two line segments, ListPosCheck[0]–[1] and
 * ListPosCheck[2]–[3], tested every frame against the Ball layer; ListPosCheck needs four entries.
 * Directions not named in a branch are left alone.
 */
using UnityEngine;

public class BS_ControlBallWhenCollisionCorner : MonoBehaviour
{
    public Transform[] ListPosCheck;
    private BS_Player _Player;
    // Use this for initialization
    void Start()
    {
        _Player = GetComponent<BS_Player>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit1 = Physics2D.Linecast(ListPosCheck[0].position, ListPosCheck[1].position, 1 << LayerMask.NameToLayer("Ball"));
        RaycastHit2D hit2 = Physics2D.Linecast(ListPosCheck[2].position, ListPosCheck[3].position, 1 << LayerMask.NameToLayer("Ball"));
        Debug.DrawLine(ListPosCheck[0].position, ListPosCheck[1].position, Color.red);
        Debug.DrawLine(ListPosCheck[2].position, ListPosCheck[3].position, Color.red);
        // First segment, only for objects tagged BS_BALL: isLeftDown is kept and isrightDown
        // becomes isleftUp.
        if (hit1 != null && hit1.collider != null)
        {
            if (hit1.collider.gameObject.CompareTag("BS_BALL"))
            {
                BS_Ball _Bsball = hit1.collider.gameObject.GetComponent<BS_Ball>();
                if (_Bsball.isLeftDown)
                {
                    _Bsball.Move(BS_Ball._MoveDirection.isLeftDown);
                }
                else if (_Bsball.isrightDown)
                {
                    _Bsball.Move(BS_Ball._MoveDirection.isleftUp);
                }
            }
        }
        // The second segment has no tag check and reads BS_Ball from whatever Ball-layer collider
        // it hits: isrightDown is kept and isLeftDown becomes isrightUp.
        if (hit2 != null && hit2.collider != null)
        {
            BS_Ball _Bsball = hit2.collider.gameObject.GetComponent<BS_Ball>();
            if (_Bsball.isrightDown)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isrightDown);
            }
            else if (_Bsball.isLeftDown)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isrightUp);
            }
        }
    }
}

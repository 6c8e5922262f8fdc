/*
 * Every physics step casts a line from the tank to each PointAttack transform against the Enemy
 * layer and copies the result onto GridMove. Any hit sets all four Col flags, which blocks a step
 * in every direction, and no hit clears them. NumberClicked goes back to 0 either way. DrawLine
 * only draws the same lines in the scene view.
 */
using UnityEngine;

public class CheckCollisionEnemy : MonoBehaviour {

    public Rigidbody2D _rg2d;
    public GridMove TankMove;
    public bool CollisionEnemy;
    public bool CheckCollisionForward;
    public Transform[] PointAttack;
    // Use this for initialization
    void Start () {
        TankMove = GetComponent<GridMove>();
        _rg2d = GetComponent<Rigidbody2D>();    
    }

    void DrawLine()
    {
        foreach (Transform p in PointAttack)
        {
            Debug.DrawLine(transform.position, p.position, Color.green);
        }

    }
    /// <summary>
    /// Stops at the first line that reaches an Enemy collider. With an empty PointAttack array the
    /// flag ends false.
    /// </summary>
    void _CollisionForward()
    {
        for (int i = 0; i < PointAttack.Length; i++)
        {
            // 1 << layer index builds a mask that holds only the Enemy layer.
            if (Physics2D.Linecast(transform.position, PointAttack[i].position, 1 << LayerMask.NameToLayer("Enemy")))
            {
                CheckCollisionForward = true;
                return;
            }            
        }
        CheckCollisionForward = false;
    }
    void FixedUpdate()
    {
        DrawLine();
        _CollisionForward();
        if (CheckCollisionForward)
        {
            TankMove.NumberClicked=0;
            TankMove.ColRight = true;
            TankMove.ColLeft = true;
            TankMove.ColUp = true;
            TankMove.ColDown = true;
        }
        
        else
        {
            TankMove.NumberClicked = 0;
            TankMove.ColRight = false;
            TankMove.ColLeft = false;
            TankMove.ColUp = false;
            TankMove.ColDown = false;
        }
    }
}

/*
 * Stops a tank's GridMove when something lies ahead. On a hit it turns off automatic moving, sets
 * every Col flag and clears every can flag. With nothing ahead it turns automove back on and
 * clears the Col flags, but leaves the can flags as they are. The flags are applied before
 * _CollisionForward runs, so each step acts on the previous step's cast. GridMove and
 * EnemyControlTank read CheckCollisionForward, and the enemy spawner resets it.
 */
using UnityEngine;

public class CheckCollisionPlayer : MonoBehaviour {

    public GridMove _TankState;
    public Rigidbody2D _rg2d;
    public bool CheckCollisionForward;
    public Transform[] PointAttack;
    public Transform PosAttack;
    public bool CollisionPlayer;
    // Use this for initialization
    void Start()
    {
        _TankState = GetComponent<GridMove>();
        _rg2d = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (CheckCollisionForward)
        {
            _TankState.CanAutomove = false;
            _TankState.ColDown=true;
            _TankState.ColLeft=true;
            _TankState.ColRight=true;
            _TankState.ColUp=true;
            _TankState.canleft=false;
            _TankState.canright=false;
            _TankState.canup=false;
            _TankState.candown=false;
        }
        else
        {
            _TankState.CanAutomove = true;
            _TankState.ColDown = false;
            _TankState.ColLeft = false;
            _TankState.ColRight = false;
            _TankState.ColUp = false;
        }
        DrawLine();
        _CollisionForward();
        
    }
    void DrawLine()
    {
        foreach (Transform p in PointAttack)
        {
            Debug.DrawLine(transform.position, p.position, Color.green);
        }

    }
    /// <summary>
    /// For each point it tests three layers in turn: Player and outsize from the tank's own
    /// position, and Enemy from PosAttack. It returns at the first hit, so the flag is false only
    /// when every line to every point is clear.
    /// </summary>
    void _CollisionForward()
    {
        for (int i = 0; i < PointAttack.Length; i++)
        {
            if (Physics2D.Linecast(transform.position, PointAttack[i].position, 1 << LayerMask.NameToLayer("Player")))
            {                
                CheckCollisionForward = true;
                return;
            }
            if (Physics2D.Linecast(PosAttack.position, PointAttack[i].position, 1 << LayerMask.NameToLayer("Enemy")))
            {
                CheckCollisionForward = true;
                return;
            }
            if (Physics2D.Linecast(transform.position, PointAttack[i].position, 1 << LayerMask.NameToLayer("outsize")))
            {
                CheckCollisionForward = true;
                return;
            }
        }
        CheckCollisionForward = false;
    }
}

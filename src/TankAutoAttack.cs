/*
 * Times an enemy tank's shots through Shoot._TankShoot. While IsActive, each frame linecasts to
 * PosCheckPlayer and sets isCollision when a TANK-tagged collider lies on the Player layer. While
 * isCollision holds, the tank fires every timeAttack seconds. A separate timer fires every
 * TimeAutoAttack seconds whether or not the player is seen.
 */
using UnityEngine;

public class TankAutoAttack : MonoBehaviour {

    private Shoot _ShootTank;
    public bool IsActive = false;
    public bool CanAttack = true;
    public float timeAttack = 2;
    public float TimeAutoAttack = 2;
    public bool isCollision = false; 
    public bool CollisionPlayerUp;
    public bool CollisionPlayerDown;
    public bool CollisionPlayerLeft;
    public bool CollisionPlayerRight;
    public float countime;
    public Transform PosCheckPlayer;
    private float CountTimeAutoAttack;
    // Use this for initialization
    void Start()
    {
        _ShootTank = GetComponent<Shoot>();
    }

    // Update is called once per frame
    void Update()
    {

        if (IsActive)
        {
            ResultAfterCheckPosAttack();
        } 
        if (isCollision)
        {
            // The check runs before deltaTime is added, so a shot comes on the first frame
            // countime exceeds timeAttack. countime is not reset when isCollision turns false, so
            // any time already counted carries into the next sighting.
            if (countime > timeAttack)
            {
                _ShootTank._TankShoot();
                countime = 0;
            }
            countime += Time.deltaTime;
        }

        // Runs every frame regardless of IsActive or isCollision. With both defaults at 2, a tank
        // that has the player in line can fire from both timers.
        if (CountTimeAutoAttack > TimeAutoAttack)
        {
            _ShootTank._TankShoot();
            CountTimeAutoAttack = 0;
        }
        CountTimeAutoAttack += Time.deltaTime;
    }

    void ResultAfterCheckPosAttack()
    {
        isCollision = false;
        Debug.DrawLine(transform.position, PosCheckPlayer.position, Color.red);
        // The mask 1 << layer index limits hits to the Player layer. The tag check below then
        // keeps only TANK colliders.
        RaycastHit2D[]  _HitResult = Physics2D.LinecastAll(transform.position, PosCheckPlayer.position, 1 << LayerMask.NameToLayer("Player"));
        if (_HitResult != null)
        {
            for (int i = 0; i < _HitResult.Length; i++)
            {
                if(_HitResult[i].collider.gameObject.CompareTag("TANK")){
                    isCollision = true;
                }
            }
        }
    }
}

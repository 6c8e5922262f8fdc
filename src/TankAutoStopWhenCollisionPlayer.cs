/*
 * Each frame, when the Boxcaster reports any hit, this turns off GridMove.CanAutomove on the same
 * object. Nothing in this class turns it back on.
 */
using UnityEngine;
 
public class TankAutoStopWhenCollisionPlayer : MonoBehaviour
{

    public GridMove _TankMove;
    public TankAutoAttack _TankAttack;
    private Boxcaster _boxcast;


    // Use this for initialization
    void Start()
    {
        _boxcast = GetComponent<Boxcaster>();
        _TankMove = GetComponent<GridMove>();
        _TankAttack = GetComponent<TankAutoAttack>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_boxcast.hitGO.Length > 0)
        {
            _TankMove.CanAutomove = false;
        }
        else
        {
        }
    }
}

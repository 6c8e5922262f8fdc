/*
 * Fires bullets taken from the ObjectPool, which is found by name at Start using NamePref as the
 * key. _TankShoot aims along the GridMove facing flag and reparents the bullet under the shooter's
 * parent. _FlyShot always fires upward. Both place the bullet at PosAttack, pass the direction to
 * BulletScr.SetonStart, and activate the bullet last.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

    private GridMove Grid;
    /// <summary>
    /// Kept as a field: if no facing flag is set, the previous direction is reused. A first shot
    /// with no flag set uses Vector2.zero.
    /// </summary>
    private Vector2 direction = Vector2.zero;
    public Transform PosAttack;
    public ObjectPool obj;
    public string NamePref = string.Empty;
    // Use this for initialization
    void Start()
    {
        Grid = GetComponent<GridMove>();
        obj = GameObject.Find("ObjectPooled").GetComponent<ObjectPool>();
    }

    public void _TankShoot()
    {
        GameObject Bullet = obj.GetObjectInPooled(NamePref);
        // The pool has no free bullet while all of them are in flight: no shot then.
        if (Bullet == null)
        {
            return;
        }
        Bullet.transform.parent = transform.parent;
        Bullet.transform.position = PosAttack.position;
        BulletScr _BulletScr = Bullet.GetComponent<BulletScr>();
        // The flags are checked in the order up, down, left, right, and the first true one wins.
        if (Grid.isup)
        {
            direction = Vector2.up;
        }
        else if (Grid.isdown)
        {
            direction = Vector2.down;
        }
        else if (Grid.isleft)
        {
            direction = Vector2.left;
        }
        else if (Grid.isright)
        {
            direction = Vector2.right;
        }
        _BulletScr.SetonStart(direction);
        Bullet.SetActive(true);
    }

    public void _FlyShot()
    {
        GameObject Bullet = obj.GetObjectInPooled(NamePref);
        if (Bullet == null)
        {
            return;
        }
        Bullet.transform.position = PosAttack.position;
        BulletScr _BulletScr = Bullet.GetComponent<BulletScr>();
        direction = Vector2.up;
        _BulletScr.SetonStart(direction);
        Bullet.SetActive(true);
    }

}

/*
 * Starts a bullet stepping along one grid axis through its GridtoMove component, and removes it on
 * trigger contact. Hitting an enemy bullet also removes that bullet. Hitting a fireflies enemy
 * bullet also adds a point for the FireFlies game. SetonStart must run before the bullet can move,
 * because it is what fills GridtoMove.input.
 */
using UnityEngine;
using Assets.Scripts.Singleton;
public class BulletScr : MonoBehaviour
{
    private GridtoMove _Grid;
    public float speedBullet = 2.5f;
    public Vector2 direc = Vector2.zero;
    /// <summary>
    /// Maps a direction onto GridtoMove and sets the step speed from speedBullet. Only the four
    /// exact unit vectors match, so a value such as (1,1) leaves input as it was. Clearing isMoving
    /// lets the next step begin.
    /// </summary>
    public void SetonStart(Vector2 _direc)
    {
        direc = _direc;
        _Grid = GetComponent<GridtoMove>();
        _Grid.moveSpeed = speedBullet;
        _Grid.isMoving = false;
        if (direc!=Vector2.zero)
        {
            if (direc==Vector2.up)
            {
                _Grid.input = new Vector2(0,1);
            }
            else if(direc==Vector2.down)
            {
                _Grid.input = new Vector2(0, -1);
            }
            else if (direc == Vector2.right)
            {
                _Grid.input = new Vector2(1, 0);
            }
            else if (direc == Vector2.left)
            {
                _Grid.input = new Vector2(-1, 0);
            }
            // direc is used up here: once it has been turned into input it goes back to zero.
            direc = Vector2.zero;
        }
        
    }
    // Use this for initialization
    void Start () {
        _Grid = GetComponent<GridtoMove>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("DisableBullet"))
        {
            gameObject.SetActive(false);            
        }
        if (other.gameObject.CompareTag("BulletEnemy"))
        {
            other.gameObject.SetActive(false);
            gameObject.SetActive(false);            
        }
        if (other.gameObject.CompareTag("BulletEnemy_fireflies"))
        {
            // Score is raised before the call, so the value handed to SetHighScoreByNameGame
            // already includes this hit.
            var _local = Singleton<StorageLocal>.Instance;
            _local.Score++;
            _local.SetHighScoreByNameGame(_local.Score, StorageLocal.TypeGame.FireFlies);
            other.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}

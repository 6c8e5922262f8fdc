/*
 * Runs the death sequence for the player's tank. An enemy bullet entering the trigger stops the
 * GridMove and sets its isdeath flag. On the next Update, the tank child is hidden and a
 * short-lived Effect is spawned at one of the PosUpDown points, chosen by which moves are blocked.
 * After a delay, DelayDisableTank hands the death to ManagePlayer under the game name "TANK". The
 * died flag stays true afterwards, so the sequence cannot start again while it holds.
 */
using UnityEngine;
using System.Collections;

public class ManageHealthPlayer : MonoBehaviour {
    public Transform[] PosUpDown;
    public GridMove _TankGrid;
    public GameObject TankChild;
    public GameObject Effect;
    private ManagePlayer _Manage;
    /// <summary>
    /// Latches the death so that Update spawns one effect and starts one DelayDisableTank
    /// coroutine, rather than one of each per frame.
    /// </summary>
    public bool died;
	// Use this for initialization
	void Start () {
        _TankGrid = GetComponent<GridMove>();
        // GameObject.Find returns null when no object is named "ManageGame", and GetComponent on
        // that null would throw at Start.
        _Manage = GameObject.Find("ManageGame").GetComponent<ManagePlayer>();
	}
	
	// Update is called once per frame
    void Update()
    {
        if (!died) { 
            if (_TankGrid.isdeath)
            {
                // The blocked-move checks run in order, and the first matching pair picks the
                // spawn point. For example, canleft and canup both false uses PosUpDown[3] even
                // when candown is also false. PosUpDown needs at least six entries because index 5
                // is read.
                if (!_TankGrid.canleft && !_TankGrid.canup)
                {
                    TankChild.SetActive(false);
                    GameObject b = Instantiate(Effect, PosUpDown[3].position, Quaternion.identity);
                    Destroy(b, 1);
                    died = true;
                    StartCoroutine(DelayDisableTank(1));
                }
                else if (!_TankGrid.canleft && !_TankGrid.candown)
                {
                    TankChild.SetActive(false);
                    GameObject c = Instantiate(Effect, PosUpDown[4].position, Quaternion.identity);
                    Destroy(c, 1);
                    died = true;
                    StartCoroutine(DelayDisableTank(1));
                }
                else if (!_TankGrid.canright && !_TankGrid.candown)
                {

                    TankChild.SetActive(false);
                    GameObject d = Instantiate(Effect, PosUpDown[5].position, Quaternion.identity);
                    Destroy(d, 1);
                    died = true;
                    StartCoroutine(DelayDisableTank(1));
                }
                else if (!_TankGrid.canright && !_TankGrid.canup)
                {
                    TankChild.SetActive(false);
                    GameObject e = Instantiate(Effect, PosUpDown[2].position, Quaternion.identity);
                    Destroy(e, 1);
                    died = true;
                    StartCoroutine(DelayDisableTank(1));
                }
                else if (!_TankGrid.canleft)
                {
                    TankChild.SetActive(false);
                    GameObject f = Instantiate(Effect, PosUpDown[3].position, Quaternion.identity);
                    Destroy(f, 1);
                    died = true;
                    StartCoroutine(DelayDisableTank(1));
                }
                else
                {
                    // Fallback for every case not matched above, such as all four moves free. It
                    // uses index 2, a shorter 0.75 s effect life and a 0.5 s hand-over delay
                    // instead of 1 s.
                    TankChild.SetActive(false);
                    GameObject m = Instantiate(Effect, PosUpDown[2].position, Quaternion.identity);
                    Destroy(m, 0.75f);
                    died = true;
                    StartCoroutine(DelayDisableTank(0.5f));
                }
            }
        } // tat den khi tank chet
	}


    void OnTriggerEnter2D(Collider2D other)
    {
        // Only bullets tagged BulletEnemy kill the tank. The bullet is deactivated rather than
        // destroyed, and movement stops the same frame that isdeath is set.
        if (other.gameObject.CompareTag("BulletEnemy"))
        {
            _TankGrid.isMoving = false;
            _TankGrid.isdeath = true;
            other.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Name_GameMini and PlayerIsdied are set before ControlDieUpdate runs, because that method
    /// reads both to pick the respawn branch.
    /// </summary>
    IEnumerator DelayDisableTank(float time)
    {
        yield return new WaitForSeconds(time);
        _Manage.Name_GameMini = "TANK";
        _Manage.PlayerIsdied = true;
        _Manage.ControlDieUpdate();
    }
}

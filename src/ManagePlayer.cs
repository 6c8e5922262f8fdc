/*
 * Handles death and respawn for several mini games. A game's death code sets Name_GameMini and
 * PlayerIsdied, then calls ControlDieUpdate. If one life is left and an ad is ready, that call
 * pauses time and shows an ad offer. Otherwise it spends a life through StorageLocal and starts a
 * per-game coroutine pair, or calls ResetGame when no life could be spent. Each pair clears
 * hazards and shows the Eff effect, waits, hides the effect, then restarts that game's player or
 * controller. Name_GameMini is cleared as soon as a respawn starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using Assets.Scripts.Singleton;

public class ManagePlayer : MonoBehaviour {

    public Transform[] ArrPos;
    private GameObject Player;
    public GameObject Eff;
    public bool PlayerIsdied;
    public GameObject BtnReSet;
    /// <summary>
    /// Chooses the ad prompt text: 0 offers to save 2 lives, any other value offers 1. ResetGame
    /// sets it back to 0.
    /// </summary>
    public int CountTimeLife;
    private GameObject MainCar;
    private ManageActiveTankEnemy _ManageActiveTank;
    private ManageAllGame _Manage;
    /// <summary>
    /// ////////////////ads
    /// </summary>
    public GameObject AdsPanel;  
    public Control_ButtonGame _ControlButton;
    private GameObject[] _ListPlayerCompleted;
    private GameObject _Enemy;
    private GameObject _Barrier;
	// Use this for initialization
    void Start()
    {
        _Manage = GetComponent<ManageAllGame>();
        _ControlButton = GetComponent<Control_ButtonGame>();
    }
    /// <summary>
    /// Selects the respawn branch. The handled names are "TANK", "FIREFLIES", "CAR", "Snake",
    /// "CTR_Player" and "BS_BrickShot"; any other name reaches the empty default branch.
    /// </summary>
    public string Name_GameMini { get; set; }
    public bool IsWatchVideo { get; set; }
    /// <summary>
    /// Returns the first object tagged CAR that carries a CYVIDOR_RacingCars_PlayerCar component,
    /// or null when none does.
    /// </summary>
    GameObject GetMainCar() {
        GameObject[] _Car = GameObject.FindGameObjectsWithTag("CAR");
        foreach (GameObject G in _Car)
        {
            if (G.GetComponent<CYVIDOR_RacingCars_PlayerCar>() != null)
            {
                return G;
            }
        }
        return null;
    }

    public void ControlDieUpdate()
    {
        if (PlayerIsdied)
        {
            // The reset button is hidden while the death is handled. It is shown again at the end
            // of this call, whichever path ran.
            BtnReSet.SetActive(false);
            if (Name_GameMini != string.Empty)
            {
                // On the last life with an ad ready, time is frozen with timeScale 0 and AdsPanel
                // is shown. No life is spent on this path.
                if (StorageLocal.Instance.getNumberLifeOfPlayer() == 1 && Advertisement.IsReady())
                {
                    Time.timeScale = 0;                
                    if (CountTimeLife == 0)
                    {
                        GetComponent<Control_txt>().txtAds.text = "Do you want to watch Ads for save 2 life ?";
                    }
                    else { 
                        GetComponent<Control_txt>().txtAds.text = "Do you want to watch Ads for save 1 life ?";
                    }
                    AdsPanel.SetActive(true);
                }
                else {
                    // A true result from SubLifeToPlayer starts a respawn. A false result ends the
                    // run through ResetGame.
                    if (StorageLocal.Instance.SubLifeToPlayer(1))
                    {
                        Player = null;
                        switch (Name_GameMini)
                        {
                            case "TANK":
                                Player = GameObject.FindGameObjectWithTag("TANK");
                                // The tank branch also fetches ManageActiveTankEnemy, so its
                                // isStop flag can pause enemy activation during the respawn.
                                _ManageActiveTank = GameObject.Find("ListEnemyPooled_Tank").GetComponent<ManageActiveTankEnemy>();
                                PlayerIsdied = false;
                                StartCoroutine(DelayActivePlayer());
                                Name_GameMini = string.Empty;
                                break;
                            case "FIREFLIES":
                                Player = GameObject.FindGameObjectWithTag("FIREFLIES");
                                PlayerIsdied = false;
                                StartCoroutine(DelayActivePlayer_CYVIDOR_ff());
                                Name_GameMini = string.Empty;
                                break;
                            case "CAR":
                                PlayerIsdied = false;
                                // Player stays null in this branch, because the race is restarted
                                // through the controller found by name.
                                GameObject _Control = GameObject.Find("GameControl_RacingCars");
                                StartCoroutine(DelayActivePlayer_CYVIDOR_RacingsCar(_Control));
                                Name_GameMini = string.Empty;
                                break;
                            case "Snake":
                                Player = GameObject.FindGameObjectWithTag("GameController_Snake");
                                PlayerIsdied = false;
                                StartCoroutine(DelayActivePlayer_SnakeHunter());
                                Name_GameMini = string.Empty;
                                break;
                            case "CTR_Player":
                                Player = GameObject.FindGameObjectWithTag("GameControl_CrossTheRoad");
                                // Gathers the markers of finished crossings. ControlObject_CTR
                                // reads this array and requires it to have been assigned.
                                _ListPlayerCompleted = GameObject.FindGameObjectsWithTag("CTR_Player_Complete");
                                PlayerIsdied = false;
                                StartCoroutine(DelayActive_CrossTheRoad());
                                Name_GameMini = string.Empty;
                                break;
                            case "BS_BrickShot":
                                Player = GameObject.FindGameObjectWithTag("BS_GameController");
                                StartCoroutine(DelayActive_BrickShot());
                                PlayerIsdied = false;
                                Name_GameMini = string.Empty;
                                break;
                            default:
                                break;
                        }
                    }
                    else {
                        ResetGame();
                    }
                }
            }
            else
            {
                print("ko co ten game");
            }
            BtnReSet.SetActive(true);
        }
    }
    /// <summary>
    /// Clears the death state, the game name and the ad counter, then restarts through
    /// ManageAllGame.SetonStart.
    /// </summary>
    public void ResetGame() {
        print("Game over");

        PlayerIsdied = false;
        Name_GameMini = string.Empty;
        CountTimeLife = 0;
        _Manage.SetonStart();
    }
    /// <summary>
    /// OffObject runs both before and after the 0.8 s wait, so hazards that became active during
    /// the wait are hidden as well.
    /// </summary>
    IEnumerator DelayActivePlayer()
    {
        OffObject();
        _ManageActiveTank.isStop = true;
        Player.SetActive(false);
        Eff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        OffObject();
        StartCoroutine(ChildDelayActivePlayer());
    }
    /// <summary>
    /// After another 0.75 s, enemy activation resumes. The grid state is reset with
    /// SetonStartPlayer before the tank is shown, making about 1.55 s in all.
    /// </summary>
    IEnumerator ChildDelayActivePlayer()
    {
        OffObject();
        Eff.SetActive(false);
        yield return new WaitForSeconds(0.75f);      
        _ManageActiveTank.isStop = false;
        Player.GetComponent<GridMove>().SetonStartPlayer();
        Player.SetActive(true);
    }
    /// <summary>
    /// The fireflies player is deactivated, its health is reset through setonStart, and its sprite
    /// is re-enabled while the object is still inactive. It reappears after 0.8 s plus 0.8 s.
    /// </summary>
    IEnumerator DelayActivePlayer_CYVIDOR_ff()
    {
        OffObject();
        Player.SetActive(false);
        Player.GetComponent<SpriteRenderer>().enabled = false;
        
        Eff.SetActive(true);
        Player.GetComponent<MNG_ff_HealPlayer>().setonStart();
        Player.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(ChildDelayActivePlayer_CYVIDOR_ff());
    }
    IEnumerator ChildDelayActivePlayer_CYVIDOR_ff()
    {
        OffObject();
        Eff.SetActive(false);
        yield return new WaitForSeconds(0.8f);
        Player.SetActive(true);
    }
    /// <summary>
    /// Destroys every Food object and shows the effect. After 0.8 s plus 0.8 s, the snake game
    /// restarts through GameController.SetOnStart.
    /// </summary>
    IEnumerator DelayActivePlayer_SnakeHunter()
    {
        OffFood();
        Eff.SetActive(true);
        yield return new WaitForSeconds(0.8f); ;
        StartCoroutine(ChildDelayActivePlayer_SnakeHunter());
    }
    void OffFood() {
        GameObject[] _Food = GameObject.FindGameObjectsWithTag("Food");
        if (_Food != null) {
            foreach (GameObject G in _Food) {
                DestroyObject(G);
            }
        }
    }
    IEnumerator ChildDelayActivePlayer_SnakeHunter()
    {
        Eff.SetActive(false);
        yield return new WaitForSeconds(0.8f);
        Player.GetComponent<GameController>().SetOnStart();
    }
    /// <summary>
    /// Waits 0.2 s before showing the effect and clearing hazards. The race controller's SetOnStart
    /// runs 1 s later.
    /// </summary>
    IEnumerator DelayActivePlayer_CYVIDOR_RacingsCar(GameObject _Control )
    {
        yield return new WaitForSeconds(0.2f);
        Eff.SetActive(true);
        OffObject();
        StartCoroutine(ChildDelayActivePlayer_CYVIDOR_RacingsCar(MainCar,_Control));
    }
    IEnumerator ChildDelayActivePlayer_CYVIDOR_RacingsCar(GameObject P,GameObject _Control)
    {
        yield return new WaitForSeconds(1f);
        Eff.SetActive(false);
      _Control.GetComponent<CYVIDOR_RacingCars_GameControl>().SetOnStart();
    }
    /// <summary>
    /// Deactivates every object tagged Enemy, Barrier, BulletEnemy or BulletEnemy_fireflies. The
    /// objects are hidden rather than destroyed.
    /// </summary>
    void OffObject() {
        GameObject[] _Enemy = GameObject.FindGameObjectsWithTag("Enemy");
        if (_Enemy != null)
        {
            foreach (GameObject G in _Enemy)
            {
                G.SetActive(false);
            }
        }
        GameObject[] _Barrier = GameObject.FindGameObjectsWithTag("Barrier");
        if (_Barrier != null)
        {
            foreach (GameObject G in _Barrier)
            {
                G.SetActive(false);
            }
        }
        GameObject[] _Bullet = GameObject.FindGameObjectsWithTag("BulletEnemy");
        if (_Bullet != null)
        {
            foreach (GameObject G in _Bullet)
            {
                G.SetActive(false);
            }
        }
        GameObject[] _BulletFF = GameObject.FindGameObjectsWithTag("BulletEnemy_fireflies");
        if (_BulletFF != null)
        {
            foreach (GameObject G in _BulletFF)
            {
                G.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets every child of _Enemy and _Barrier active or inactive to match Status, and shows or
    /// hides the sprites of the finished-crossing markers. _ListPlayerCompleted must be assigned
    /// first, which the CTR_Player branch does; otherwise reading Length throws.
    /// </summary>
    void ControlObject_CTR(bool Status) {
        if (_Enemy != null) {
            for (int i = 0; i < _Enemy.transform.childCount; i++)
            {
                if (_Enemy.gameObject.transform.GetChild(i) != null)
                {
                    _Enemy.gameObject.transform.GetChild(i).gameObject.SetActive(Status);
                }
            }
        }
        if (_Barrier != null)
        {
            for (int i = 0; i < _Barrier.transform.childCount; i++)
            {
                if (_Barrier.gameObject.transform.GetChild(i) != null)
                {
                    _Barrier.gameObject.transform.GetChild(i).gameObject.SetActive(Status);
                }
            }
        }
        if (_ListPlayerCompleted.Length > 0) {
            foreach (GameObject G in _ListPlayerCompleted) {
                G.GetComponent<SpriteRenderer>().enabled = Status;
            }
        }
    }
    /// <summary>
    /// The effect shows for 0.8 s. After a further 0.75 s, a new player is placed at ArrPos[0], so
    /// ArrPos needs at least one entry.
    /// </summary>
    IEnumerator DelayActive_CrossTheRoad() {
        Eff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        Eff.SetActive(false);
        StartCoroutine(ChildDelayActive_CrossTheRoad());
    }
    IEnumerator ChildDelayActive_CrossTheRoad()
    {
        yield return new WaitForSeconds(0.75f);
        Player.GetComponent<CTR_GameControl>().InstantNewPlayer(ArrPos[0].position);
    }
    /// <summary>
    /// The effect shows for 0.8 s. The brick game restarts through SetOnStart 0.25 s later.
    /// </summary>
    IEnumerator DelayActive_BrickShot()
    {
        Eff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        Eff.SetActive(false);
        StartCoroutine(ChildDelayActive_BrickShot());
    }
    IEnumerator ChildDelayActive_BrickShot()
    {
        yield return new WaitForSeconds(0.25f);
        Player.GetComponent<BS_GameController>().SetOnStart();
    }
}

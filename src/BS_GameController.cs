/*
 * Runs the brick mini-game's lifecycle. It caches the ball and player scripts on Start, watches
 * the ball's isdeath flag to play a death effect and hand over to ManagePlayer, and holds the
 * ball's speedUp flag on while Fire1 or Space is pressed. Three reset paths share work: SetOnStart
 * resets ball and player, hides the death effect and shows brick sprites. SetOnStart_2 does the
 * same without touching the effect or sprites, and SetOnStart(float) is the level-up path
 * BS_BrickControl calls after each cleared set. OnDisable chains these into a full reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using Assets.Scripts.Singleton;

public class BS_GameController : MonoBehaviour
{
    public GameObject EffectDeath;
    public GameObject _Ball;
    public GameObject _Player;
    private BS_Ball _BallScr;
    private int countdeath;
    private ManagePlayer _ManagePlayer;
    private GameObject[] _SpritesBrick;
    public GameObject bs_Bcc;
    private BS_BrickControl bs_brickcontrol;
    private BS_Ball_ControlDirec _BallDirec;
    /// <summary>
    /// Ball speed read from GridtoMove on Start; OnDisable uses it to reset the ball's speed.
    /// </summary>
    private float _FirstBallSpeed;
    /// <summary>
    /// Count of sets cleared in this run. It rises on each level-up, is stored through
    /// _SetSpeedByGame, and OnDisable sets it back to 0.
    /// </summary>
    public int TotalSpeed;
    public bool isSoundSpeedup;
    // Use this for initialization
    void Start()
    {
        Singleton<StorageLocal>.Instance.Score = 0;
        TotalSpeed = 0;
        countdeath = 0;
        _BallScr = _Ball.GetComponent<BS_Ball>();
        _BallDirec = _Ball.GetComponent<BS_Ball_ControlDirec>();
        _FirstBallSpeed = _Ball.GetComponent<GridtoMove>().moveSpeed;
        _ManagePlayer = GameObject.Find("ManageGame").GetComponent<ManagePlayer>();
        _SpritesBrick = GameObject.FindGameObjectsWithTag("BS_BRICK");
        bs_brickcontrol = bs_Bcc.GetComponent<BS_BrickControl>();
        // All sets are restored first, and then SetOnStart shows only set 0.
        bs_brickcontrol.SetActiveObj();
        bs_brickcontrol.SetOnStart();
    }
    public void SetOnStart()
    {
        this.EffectDeath.SetActive(false);
        countdeath = 0;
        _BallScr = _Ball.GetComponent<BS_Ball>();
        _BallScr.SetOnStart();
        _Player.GetComponent<BS_Player>().SetOnStart();
        SetActiveBallAndPlayer(true);
        SetSprite_BS_Brick(true);
    }
    public void SetOnStart_2()
    {
        countdeath = 0;
        _BallScr = _Ball.GetComponent<BS_Ball>();
        _BallScr.SetOnStart();
        _Player.GetComponent<BS_Player>().SetOnStart();
        SetActiveBallAndPlayer(true);
    }
    public void SetActiveBrick()
    {
        bs_brickcontrol.SetActiveObj();
    }
    public void SetOnStart(float speed)
    {
        countdeath = 0;
        _BallScr = _Ball.GetComponent<BS_Ball>();
        _BallScr.SetOnStart(speed);
        _Player.GetComponent<BS_Player>().SetOnStart();
        SetActiveBallAndPlayer(true);
        bs_brickcontrol.SetActiveObj();
        SetSprite_BS_Brick(true);
        TotalSpeed += 1;
        Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.BrickShot, TotalSpeed);
        // The bonus goes into the ball script's CurrentScore, which it writes to Score every frame.
        Singleton<StorageLocal>.Instance.Score = _BallDirec.CurrentScore += 100;
        // With CurrentScore at 40, the line above leaves both CurrentScore and Score at 140, which
        // setScore then receives.
        Singleton<StorageLocal>.Instance.setScore(Singleton<StorageLocal>.Instance.Score);
        AudioClip sound = SoundManager.Load("levelup");
        SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
    }
    public void SetSprite_BS_Brick(bool status)
    {
        // The tag is queried afresh on each call. FindGameObjectsWithTag returns only active
        // objects, so bricks already hidden with SetActive(false) are not touched.
        _SpritesBrick = GameObject.FindGameObjectsWithTag("BS_BRICK");
        if (_SpritesBrick.Length > 0)
        {
            foreach (GameObject o in _SpritesBrick)
            {
                if (o.gameObject != null)
                {
                    o.GetComponent<SpriteRenderer>().enabled = status;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // countdeath makes the death sequence start only once; every SetOnStart variant sets it
        // back to 0 so the next death is caught.
        if (_BallScr.isdeath && countdeath == 0)
        {
            _Player.GetComponent<BS_Player>().isdeath = true;
            // The effect is placed 3 units above the ball; for example, a ball at (4, 2, 0) puts
            // it at (4, 5, 0).
            EffectDeath.transform.position = new Vector3(_Ball.transform.position.x, _Ball.transform.position.y + 3f, _Ball.transform.position.z);
            StartCoroutine(ActiveEffectDeath(1f));
            countdeath = 1;
        }
        if (CnInputManager.GetButton("Fire1") || Input.GetKey(KeyCode.Space))
        {
            // isSoundSpeedup plays the select sound once per press, and releasing the button
            // clears it.
            if (!isSoundSpeedup)
            {
                AudioClip sound = SoundManager.Load("select");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                isSoundSpeedup = true;
            }
            _BallScr.speedUp = true;
        }
        else
        {
            isSoundSpeedup = false;
            _BallScr.speedUp = false;
        }
    }
    public void SetSpeedBall(float sp)
    {
        _BallScr.SetSpeed(sp);
    }
    public void SetActiveBallAndPlayer(bool Status)
    {
        _Player.SetActive(Status);
        _Ball.SetActive(Status);
    }
    IEnumerator ActiveEffectDeath(float time)
    {
        SetSprite_BS_Brick(false);
        SetActiveBallAndPlayer(false);
        EffectDeath.SetActive(true);
        // This wait uses scaled time, so with the 1 s passed from Update, ManagePlayer is told of
        // the death one game-second after the effect appears.
        yield return new WaitForSeconds(time);
        _ManagePlayer.PlayerIsdied = true;
        _ManagePlayer.Name_GameMini = "BS_BrickShot";
        _ManagePlayer.ControlDieUpdate();
        EffectDeath.SetActive(false);
    }
    /// <summary>
    /// Fully resets this mini-game whenever the object is disabled, so the next activation starts
    /// from set 0 with a score of 0, at speed 0 with the ball at its first speed.
    /// </summary>
    private void OnDisable()
    {
        SetOnStart();
        SetActiveBrick();
        bs_brickcontrol.SetActiveObj();
        SetOnStart_2();
        // The brick control's own reset runs last, so after the restore calls above its index is 0
        // and only set 0 is shown.
        bs_brickcontrol.SetOnStart();
        _BallDirec.CurrentScore = 0;
        TotalSpeed = 0;
        _BallScr.SetOnStart(_FirstBallSpeed - BS_Ball._RealSpeed);
    }
}

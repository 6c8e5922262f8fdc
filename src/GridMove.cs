/*
 * Moves a tank one grid cell at a time and turns it to face its heading, either as the player
 * (Status.Manual) or as an AI tank (Status.Auto). In manual mode FixedUpdate reads CnControls
 * axes, and Space or Fire1 to shoot. A new direction first only turns the tank; holding that
 * direction steps it, if both the can flag and the Col flag for that side allow. In auto mode the
 * tank steps along its heading while CanAutomove holds. When CheckCollisionPlayer sees something
 * ahead, it picks a new random heading. Other components steer it through the public is, can, Col
 * and input fields. The move coroutine holds isMoving true, so no new step starts until the
 * current one ends.
 */
using UnityEngine;
using System.Collections;
using System;
using CnControls;
using System.Collections.Generic;


public class GridMove : MonoBehaviour
{
    /// <summary>
    /// Heading flags. When several are true, rotation checks right, left, up, down, while auto
    /// input checks left, right, up, down.
    /// </summary>
    public bool isleft;
    public bool isright;
    public bool isup;
    public bool isdown;
    public bool isdeath;

    /// <summary>
    /// A set Col flag blocks a step that way. CheckCollisionPlayer, CheckCollisionEnemy and
    /// CheckLimitMove all write these flags.
    /// </summary>
    public bool ColLeft;//check collision
    public bool ColRight;
    public bool ColUp;
    public bool ColDown;
    /// <summary>
    /// Seconds spent blocked while in auto mode. A new random heading is picked once this passes
    /// timeRotate.
    /// </summary>
    public float counttimeRotate;
    public float timeRotate = 0.5f;

    public Shoot _Shoot;
    public int NumberClicked = 0;
    public GameObject ChildTank = null;
    public ManageHealthPlayer _mnHealth;
    public float moveSpeed;
    public AiBasic _Ai;
    /// <summary>
    /// Cell size in world units. One step moves Math.Sign of each input axis times this value.
    /// </summary>
    private float gridSize = 1;

    private enum Orientation
    {
        Horizontal,
        Vertical
    };
    
    /// <summary>
    /// Vertical keeps steps in the x-y plane; Horizontal would move input.y along z instead.
    /// </summary>
    private Orientation gridOrientation = Orientation.Vertical;
    /// <summary>
    /// With diagonals off, manual input keeps only its stronger axis.
    /// </summary>
    private bool allowDiagonals = false;
    private bool correctDiagonalSpeed = true;
    public Vector2 input;
    public bool isMoving = false;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float t;
    private float factor;

    public Status _stas;
    /// <summary>
    /// Static, so one value is shared by every GridMove. Start and SetonStart2_E both reset it to
    /// 0.
    /// </summary>
    public static float AutoSpeed=0;
    [HeaderAttribute("Auto Settings")]
    CheckCollisionPlayer _CheckPlayer;
    public bool CanAutomove =false;
    public float timeAutoMove=3;
    public bool CanAutoAttack;
    public TankAutoAttack _TankAuToAttank;
    private static Vector2 StartPos = new Vector2(-0.1159f, -0.05f);
    // Use this for initialization
    void Start()
    {
        isup = true;
        isleft = isright = isdown = false;
        _Shoot = GetComponent<Shoot>();
        _mnHealth = GetComponent<ManageHealthPlayer>();
        // DelayCanmoveAuto holds CanAutomove false for the first second, so an auto tank does not
        // set off at once.
        StartCoroutine(DelayCanmoveAuto(1f));
        timeAutoMove = 3f;
        moveSpeed = 3;
        AutoSpeed = 0;
        // The 3 set above is always overwritten: auto tanks get 0.5 and manual tanks get 16.
        if (_stas == Status.Auto)
        {
            _CheckPlayer = GetComponent<CheckCollisionPlayer>();
            _TankAuToAttank = GetComponent<TankAutoAttack>();
            // Attack timers go back to their base values of 3 and 2. setspeedAuto lowers them
            // later.
            _TankAuToAttank.timeAttack = 3;
            _TankAuToAttank.TimeAutoAttack = 2;
            moveSpeed = 0.5f;

        }
        else
        {
            moveSpeed = 16f;
        }
        
    }
    /// <summary>
    /// Resets an enemy for reuse. ManageActiveTankEnemy calls it on each tracked tank when it is
    /// disabled. Unlike Start, it does not restart the automove delay, and a manual tank is left at
    /// moveSpeed 1.
    /// </summary>
    public void SetonStart2_E()
    {
        _Shoot = GetComponent<Shoot>();
        _mnHealth = GetComponent<ManageHealthPlayer>();
        timeAutoMove = 3f;
        moveSpeed = 1;
        AutoSpeed = 0;
        if (_stas == Status.Auto)
        {
            _CheckPlayer = GetComponent<CheckCollisionPlayer>();
            _TankAuToAttank = GetComponent<TankAutoAttack>();
            _TankAuToAttank.timeAttack = 3;
            _TankAuToAttank.TimeAutoAttack = 2;
            moveSpeed = 0.5f;

        }
    }
    /// <summary>
    /// Makes this an auto tank facing up. Clearing isMoving lets the next FixedUpdate start a step.
    /// Unlike SetonStart, it neither fetches TankAutoAttack nor delays automove.
    /// </summary>
    public void SetActionTankAuto()
    {
        isup = true;
        isleft = isright = isdown = false;
        _stas = Status.Auto;
        _CheckPlayer = GetComponent<CheckCollisionPlayer>();
        _Shoot = GetComponent<Shoot>();
        isMoving = false;
        
    }
    /// <summary>
    /// Prepares a pooled enemy before it is activated. All headings are cleared, so the spawner
    /// sets one right after this call. The coroutine is started only while the object is active,
    /// because Unity cannot start a coroutine on an inactive GameObject.
    /// </summary>
    public void SetonStart()
    {
        isup = false;
        isleft = isright = isdown = false;
        _stas = Status.Auto;        
        _Shoot = GetComponent<Shoot>();
        CanAutomove = false;
        isMoving = false;
        if (gameObject.activeSelf==true)
        {
            StartCoroutine(DelayCanmoveAuto(1f));
        }
        timeAutoMove = 3f;
        if (_stas == Status.Auto)
        {
            _CheckPlayer = GetComponent<CheckCollisionPlayer>();
            _TankAuToAttank = GetComponent<TankAutoAttack>();
        }
        else
        {
            moveSpeed = 16f;
            transform.position = StartPos;
        }
    }
    public void OnEnable()
    {
    }
    /// <summary>
    /// Speeds up an auto tank. a shortens timeAutoMove, c lowers timeAttack, and d lowers
    /// TimeAutoAttack. Both attack timers are floored at 0.25. The b parameter is unused.
    /// </summary>
    public void setspeedAuto(float a,float b,float c,float d)
    {
        // timeAutoMove has no floor. timeAttack is lowered only while it exceeds c and is at least
        // 0.5; for example, 3 becomes 2.95 with c = 0.05.
        timeAutoMove -= a;
        if (_TankAuToAttank.timeAttack > c && _TankAuToAttank.timeAttack >= 0.5f)
        {
            _TankAuToAttank.timeAttack -= c;
        }
        else if (_TankAuToAttank.timeAttack < 0.25f)
        {
            _TankAuToAttank.timeAttack = 0.25f;
        }
        // The threshold here is 0.25 rather than 0.5, so with d = 0.05 TimeAutoAttack can step
        // from 0.25 to about 0.20. The next call then sets it back to 0.25.
        if (_TankAuToAttank.TimeAutoAttack > d && _TankAuToAttank.TimeAutoAttack >= 0.25f)
        {
            _TankAuToAttank.TimeAutoAttack -= d;
        }
        else if (_TankAuToAttank.TimeAutoAttack < 0.25f)
        {
            _TankAuToAttank.TimeAutoAttack = 0.25f;
        }
    }
    /// <summary>
    /// Brings the player tank back to a live, manual, upward-facing state at a fixed local
    /// position. It reactivates ChildTank and clears ManageHealthPlayer.died when that component is
    /// present. OnDisable calls it for a manual tank.
    /// </summary>
    public void SetonStartPlayer()
    {
        isdeath = false;
        isMoving = false;
        input = Vector2.zero;
        Canmoving = true;
        // Deactivation stops DelayShoot and DelaySoundmove before they set these back.
        canAttack = Soundmove = true;
        isup = true;
        _stas = Status.Manual;
        isleft = isright = isdown = false;
        _Shoot = GetComponent<Shoot>();
        _TankAuToAttank = GetComponent<TankAutoAttack>();
        if (ChildTank!=null)
        {
            ChildTank.SetActive(true);
        }
        CanAutomove = false;
        if (_stas==Status.Manual)
        {
            _mnHealth = GetComponent<ManageHealthPlayer>();
            if (_mnHealth!=null)
            {
                _mnHealth.died = false;
            }
            
        }
        transform.localPosition = new Vector2(-0.18f,-0.07f);
    }
    /// <summary>
    /// Nothing happens while dead or while a step is running, so input is read only between cells.
    /// </summary>
    void FixedUpdate()
    {
        if (isdeath== false)
        {
            if (isMoving == false)
            {
                Vector2 targetdirect = new Vector2();
                if (_stas == Status.Manual)
                {
                    // While Canmoving is false, targetdirect stays zero, but firing is still
                    // checked.
                    if (Canmoving)
                    {
                        targetdirect = new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));
                    }                    
                    if (Input.GetKey(KeyCode.Space) || CnInputManager.GetButton("Fire1"))
                    {
                        // canAttack sets the fire rate. DelayShoot clears it for countDownAttack
                        // seconds, 1 by default.
                        if (canAttack)
                        {
                            SoundManager.PlaySFX(SoundManager.Load("shoot"));
                            _Shoot._TankShoot();
                            StartCoroutine(DelayShoot(countDownAttack));
                        }                        
                    }
                    // Keeps only the axis with the larger magnitude. On a tie such as (0.7, 0.7),
                    // x is dropped and the tank goes vertically.
                    if (allowDiagonals == false)
                    {
                        if (Mathf.Abs(targetdirect.x) > Mathf.Abs(targetdirect.y))
                        {
                            targetdirect.y = 0;
                        }
                        else
                        {
                            targetdirect.x = 0;
                        }
                    }
                    if (targetdirect != Vector2.zero)
                    {
                        // The move sound plays at most once per 0.5 s of real time, through
                        // DelaySoundmove.
                        if (Soundmove)
                        {
                            SoundManager.PlaySFX(SoundManager.Load("move"));
                            StartCoroutine(DelaySoundmove());
                        }
                        //check right
                        if (targetdirect.x > 0)
                        {
                            isleft = isdown = isup = false;
                            // Pressing a new direction only turns the tank and stores zero input.
                            // The step happens on a later FixedUpdate while the same direction is
                            // still held.
                            if (isright == true)
                            {
                                if (canright)
                                {
                                    if (ColRight==false)
                                    {
                                        // A step needs canright true and ColRight false. A blocked
                                        // step returns before input is stored and before the
                                        // rotation at the end.
                                        StartCoroutine(move(transform));
                                    }
                                    else
                                    {
                                        targetdirect.x = 0;
                                        return;
                                    }
                                    
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                targetdirect = Vector2.zero;
                                isright = true;
                            }
                        }
                        else if (targetdirect.x < 0) //check left
                        {

                            isright = isdown = isup = false;
                            if (isleft == true)
                            {
                                if (canleft)
                                {
                                    if (ColLeft == false)
                                    {
                                        StartCoroutine(move(transform));
                                    }
                                    else
                                    {
                                        targetdirect.x = 0;
                                        return;
                                    }
                                    
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                targetdirect = Vector2.zero;
                                isleft = true;
                            }
                        }
                        else if (targetdirect.y > 0) //check up
                        {
                            isright = isdown = isleft = false;                            
                            if (isup == true)
                            {
                                if (canup)
                                {
                                    if (ColUp == false)
                                    {
                                        StartCoroutine(move(transform));
                                    }
                                    else
                                    {
                                        targetdirect.y = 0;
                                        return;
                                    }
                                    
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                targetdirect = Vector2.zero;
                                isup = true;
                            }
                        }
                        else if (targetdirect.y < 0)//check down
                        {
                            isright = isup = isleft = false;
                            if (isdown == true)
                            {
                                if (candown)
                                {
                                    if (ColDown == false)
                                    {
                                        StartCoroutine(move(transform));
                                    }
                                    else
                                    {
                                        targetdirect.y = 0;
                                        return;
                                    }
                                    
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                targetdirect = Vector2.zero;
                                isdown = true;
                            }
                        }
                        // input is stored only after a step has been started. move reads input
                        // synchronously up to its first yield, so the step begun in this call uses
                        // the input stored on an earlier call.
                        input = targetdirect;
                    }

                    
                }
                else
                {
                    // _Ai is read whenever something is ahead, so auto tanks need it assigned. A
                    // blocked tank whose _Ai.ischecked is false waits until counttimeRotate passes
                    // timeRotate, 0.5 s by default, then zeroes input and picks one of four
                    // headings.
                    if (_CheckPlayer.CheckCollisionForward&&_Ai.ischecked==false)
                    {
                        if (counttimeRotate > timeRotate)
                        {
                            input = Vector2.zero;
                            // Range(0, 4) gives 0 to 3, so the default case is never reached.
                            int random = UnityEngine.Random.Range(0, 4);
                            isleft = isright = isdown = isup = false;
                            switch (random)
                            {
                                case 0:
                                    isleft = true;
                                    break;
                                case 1:
                                    isright = true;
                                    break;
                                case 2:
                                    isup = true;
                                    break;
                                case 3:
                                    isdown = true;
                                    break;
                                default:
                                    break;
                            }
                            counttimeRotate = 0;
                        }
                        // Time.deltaTime inside FixedUpdate is the fixed step, so this counts
                        // physics time.
                        counttimeRotate += Time.deltaTime;
                    }
                    else if (CanAutomove == true)
                    {
                        if (isleft == true)
                        {
                            input = new Vector2(-1, 0);
                        }
                        else if (isright == true)
                        {
                            input = new Vector2(1, 0);
                        }
                        else if (isup == true)
                        {
                            input = new Vector2(0, 1);
                        }
                        else if (isdown == true)
                        {
                            input = new Vector2(0, -1);
                        }
                        // A step starts whenever the tank is idle and CanAutomove holds. With no
                        // heading set, input keeps its last value.
                        StartCoroutine(move(transform));
                    }
                    
                }
                
                
                if (isright)
                {
                    transform.rotation = Quaternion.Euler(0, 0, -90);
                }
                else if (isleft)
                {
                    transform.rotation = Quaternion.Euler(0, 0, 90);
                }
                else if (isup)
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if(isdown)
                {
                    transform.rotation = Quaternion.Euler(0, 0, 180);
                }
                
            }
            
        }
        else
        {
            return;
        }
        
    }
    public float countDownAttack = 1f;
    public bool canAttack = true;
    public bool canleft = true;
    public bool canright = true;
    public bool canup = true;
    public bool candown = true;
    IEnumerator DelaySound()
    {
        SoundFire = false;
        yield return new WaitForSecondsRealtime(0.5f);
        SoundFire = true;
    }
    IEnumerator DelaySoundmove()
    {
        Soundmove = false;
        yield return new WaitForSecondsRealtime(0.5f);
        Soundmove = true;
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, unlike the sound delays, which use WaitForSecondsRealtime.
    /// A timeScale of 0 therefore also stalls this delay and DelayShoot.
    /// </summary>
    public IEnumerator DelayCanmoveAuto(float time)
    {
        CanAutomove = false;
        yield return new WaitForSeconds(time);
        CanAutomove = true;
    }
    IEnumerator DelayShoot(float time)
    {
        canAttack = false;
        yield return new WaitForSeconds(time);
        canAttack = true;
    }
    public bool Canmoving = true;
    public bool SoundFire = true;
    public bool Soundmove = true;
    /// <summary>
    /// Holds isMoving true for one step. t rises by deltaTime × moveSpeed / gridSize × factor per
    /// frame, so a step lasts about 1/moveSpeed seconds: 1/16 s for the player and 2 s for an auto
    /// tank at 0.5.
    /// </summary>
    public IEnumerator move(Transform transform)
    {
        isMoving = true;
        startPosition = transform.position;
        t = 0;

        if (gridOrientation == Orientation.Horizontal)
        {
            // Each axis moves by the sign of input, so an analog value such as 0.3 still steps a
            // full cell.
            endPosition = new Vector3(startPosition.x + Math.Sign(input.x) * gridSize, startPosition.y,
                startPosition.z + Math.Sign(input.y) * gridSize);
        }
        else
        {
            endPosition = new Vector3(startPosition.x + Math.Sign(input.x) * gridSize,
                startPosition.y + Math.Sign(input.y) * gridSize, startPosition.z);
        }
        // allowDiagonals is false here, so factor is 1.
        if (allowDiagonals && (correctDiagonalSpeed && input.x != 0 && input.y != 0))
        {
            factor = 0.1f;
        }
        else
        {
            factor = 1f;
        }
        while (t < 1f)
        {
            t += Time.deltaTime * (moveSpeed / gridSize) * factor;
            // A max distance of 5 is more than a 1-unit cell, so the tank is placed on endPosition
            // on the first frame, and the loop then only waits until t reaches 1.
            transform.position = Vector3.MoveTowards(startPosition,endPosition, 5);
            yield return null;
        }
        isMoving = false;
        yield return 0;
    }
    /// <summary>
    /// Only the player tank is revived here: an enemy keeps Auto, so that SetonStart2_E resets it as an enemy.
    /// </summary>
    public void OnDisable()
    {
        if (_stas == Status.Manual)
        {
            SetonStartPlayer();
        }
        // Every tank, auto ones included, goes back to this local position when disabled.
        transform.localPosition=new Vector2(-0.18f,-0.07f);
    }
    public enum Status
    {
        Manual,
        Auto
    }
}

/*
 * Steers the ball off bricks and keeps its score. Every frame it casts line segments from the ball
 * to eight probe points in Poss against the Brick layer, in two groups of four. In each group only
 * the first probe that hits, in array order, is handled that frame, but both groups can act in the
 * same frame. A handled hit plays a throttled sound, sends the ball a new direction through
 * BS_Ball.Move and in some cases hides the brick and adds 5 to CurrentScore. The total is written
 * to the StorageLocal singleton at the end of every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Singleton;

public class BS_Ball_ControlDirec : MonoBehaviour
{
    /// <summary>
    /// Probe end points. Update reads indices 0 to 7, so the array needs at least eight entries;
    /// indices 0–3 form the first group and 4–7 the second.
    /// </summary>
    public Transform[] Poss;
    private BS_Ball Ball_;
    /// <summary>
    /// Throttle for the "move" sound. It is set when the sound plays and cleared by
    /// DelayisSoundedMove 0.5 s later, so probes hitting on consecutive frames play the sound only
    /// once.
    /// </summary>
    private bool isSoundMove = false;
    /// <summary>
    /// Running score for this run. It rises by 5 per brick removed here, and BS_GameController also
    /// adds 100 to it and resets it to 0.
    /// </summary>
    public int CurrentScore;
    // Use this for initialization
    void Start()
    {
        Ball_ = GetComponent<BS_Ball>();
        CurrentScore = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawLine(transform.position, Poss[0].position, Color.blue);
        Debug.DrawLine(transform.position, Poss[1].position, Color.blue);
        // Each Linecast returns the first Brick-layer collider between the ball and the probe
        // point; the layer mask is rebuilt from the layer name on every call.
        RaycastHit2D hit1 = Physics2D.Linecast(transform.position, Poss[0].position, 1 << LayerMask.NameToLayer("Brick"));
        RaycastHit2D hit2 = Physics2D.Linecast(transform.position, Poss[1].position, 1 << LayerMask.NameToLayer("Brick"));
        RaycastHit2D hit3 = Physics2D.Linecast(transform.position, Poss[2].position, 1 << LayerMask.NameToLayer("Brick"));
        RaycastHit2D hit4 = Physics2D.Linecast(transform.position, Poss[3].position, 1 << LayerMask.NameToLayer("Brick"));
        // Probes 0–3 form an else-if chain, so at most one of them is handled per frame, with
        // Poss[0] taking priority over Poss[1] and so on.
        if (hit1 != null && hit1.collider != null && hit1.collider.gameObject != null)
        {
            // The first group passes a zero vector to InputBall before turning the ball; the
            // second group does not.
            Ball_.InputBall(Vector2.zero);
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 0 mapping: isLeftDown becomes isrightDown and isleftUp becomes isrightUp; any
            // other state, including a ball already moving right, is sent isrightDown.
            if (hit1.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isLeftDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightDown);
                }
                else if (Ball_.isleftUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightUp);
                }
                else
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightDown);
                }
            }
            // Removal and scoring sit outside the tag check, so any Brick-layer collider found by
            // this probe is hidden and earns 5 points, whether or not it is tagged BS_BRICK.
            hit1.collider.gameObject.SetActive(false);
            CurrentScore += 5;
        }
        else if (hit2 != null && hit2.collider != null && hit2.collider.gameObject != null)
        {
            Ball_.InputBall(Vector2.zero);
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 1 mapping: isrightUp becomes isleftUp and isrightDown becomes isLeftDown; any
            // other state is sent isLeftDown.
            if (hit2.collider.gameObject.CompareTag("BS_BRICK") && hit2.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isrightUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isleftUp);
                }
                else if (Ball_.isrightDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                }
                else
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                }
            }
            hit2.collider.gameObject.SetActive(false);
            CurrentScore += 5;
        }
        else if (hit3 != null && hit3.collider != null && hit3.collider.gameObject != null)
        {
            Ball_.InputBall(Vector2.zero);
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 2 mapping flips the vertical part: isrightUp becomes isrightDown and isleftUp
            // becomes isLeftDown; any other state is sent isrightDown.
            if (hit3.collider.gameObject.CompareTag("BS_BRICK") && hit3.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isrightUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightDown);
                }
                else if (Ball_.isleftUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                }
                else
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightDown);
                }
            }
            hit3.collider.gameObject.SetActive(false);
            CurrentScore += 5;
        }
        else if (hit4 != null && hit4.collider != null && hit4.collider.gameObject != null)
        {
            Ball_.InputBall(Vector2.zero);
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 3 uses the same mapping as probe 1.
            if (hit4.collider.gameObject.CompareTag("BS_BRICK") && hit4.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isrightUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isleftUp);
                }
                else if (Ball_.isrightDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                }
                else
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                }
            }
            hit4.collider.gameObject.SetActive(false);
            CurrentScore += 5;
        }
        // Probes 4–7 form a second else-if chain checked after the first, so one hit from each
        // group can be handled in the same frame.
        RaycastHit2D hit5 = Physics2D.Linecast(transform.position, Poss[4].position, 1 << LayerMask.NameToLayer("Brick"));
        RaycastHit2D hit6 = Physics2D.Linecast(transform.position, Poss[5].position, 1 << LayerMask.NameToLayer("Brick"));
        RaycastHit2D hit7 = Physics2D.Linecast(transform.position, Poss[6].position, 1 << LayerMask.NameToLayer("Brick"));
        RaycastHit2D hit8 = Physics2D.Linecast(transform.position, Poss[7].position, 1 << LayerMask.NameToLayer("Brick"));
        // Probe 4: a ball moving isLeftDown keeps that direction and the brick stays. A ball
        // moving isrightDown is turned to isleftUp, and only then is the brick hidden and scored.
        // Any other direction only plays the sound.
        if (hit5 != null && hit5.collider != null && hit5.collider.gameObject != null)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            if (hit5.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isLeftDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                }
                else if (Ball_.isrightDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isleftUp);
                    hit5.collider.gameObject.SetActive(false);
                    CurrentScore += 5;
                }
            }
        }
        else if (hit6 != null && hit6.collider != null && hit6.collider.gameObject != null)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 5: isLeftDown is turned to isrightUp and the brick is removed for 5 points;
            // isrightDown keeps its direction and the brick stays.
            if (hit6.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isLeftDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightUp);
                    hit6.collider.gameObject.SetActive(false);
                    CurrentScore += 5;
                }
                else if (Ball_.isrightDown)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightDown);
                }
            }
        }
        else if (hit7 != null && hit7.collider != null && hit7.collider.gameObject != null)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 6: isleftUp is turned to isrightDown and the brick is removed; isrightUp keeps
            // its direction and the brick stays.
            if (hit7.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isleftUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightDown);
                    hit7.collider.gameObject.SetActive(false);
                    CurrentScore += 5;
                }
                else if (Ball_.isrightUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isrightUp);
                }
            }
        }
        else if (hit8 != null && hit8.collider != null && hit8.collider.gameObject != null)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            // Probe 7: isleftUp keeps its direction and the brick stays; isrightUp is turned to
            // isLeftDown and the brick is removed.
            if (hit8.collider.gameObject.CompareTag("BS_BRICK"))
            {
                if (Ball_.isleftUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isleftUp);
                }
                else if (Ball_.isrightUp)
                {
                    Ball_.Move(BS_Ball._MoveDirection.isLeftDown);
                    hit8.collider.gameObject.SetActive(false);
                    CurrentScore += 5;
                }
            }
        }
        // Score is overwritten with CurrentScore at the end of every frame, whether or not
        // anything was hit. The same value is handed to SetHighScoreByNameGame under the BrickShot
        // game type.
        Singleton<StorageLocal>.Instance.Score = CurrentScore;
        Singleton<StorageLocal>.Instance.SetHighScoreByNameGame(CurrentScore, StorageLocal.TypeGame.BrickShot);
    }

    /// <summary>
    /// Blocks the move sound for 0.5 s of real time, unaffected by Time.timeScale, and then allows
    /// it again.
    /// </summary>
    IEnumerator DelayisSoundedMove()
    {
        isSoundMove = true;
        yield return new WaitForSecondsRealtime(0.5f);
        isSoundMove = false;
    }
}

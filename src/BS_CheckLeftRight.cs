/*
 * Bounces the ball off three fixed walls. Each frame it compares the ball's position with x 8.73,
 * x 0.16 and y 18.07, and when the ball is past one it asks BS_Ball.Move for the mirrored
 * direction. It plays a "move" sound at most once per 0.5 s of real time, and there is no lower
 * bound here. Its sound flag is separate from the one in BS_Ball_ControlDirec, so a wall hit and a
 * brick hit can each play the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BS_CheckLeftRight : MonoBehaviour
{
    private BS_Ball _Bsball;
    private bool isSoundMove = false;
    // Use this for initialization
    void Start()
    {
        _Bsball = GetComponent<BS_Ball>();
    }
    IEnumerator DelayisSoundedMove()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        isSoundMove = false;
    }
    // Update is called once per frame
    void Update()
    {
        // These checks repeat on every frame the ball stays past a bound; a direction already
        // pointing away matches neither case and is left alone.
        if (transform.position.x >= 8.73f)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            if (_Bsball.isrightUp)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isleftUp);
            }
            if (_Bsball.isrightDown)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isLeftDown);
            }
        }
        if (transform.position.x <= 0.16f)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            if (_Bsball.isleftUp)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isrightUp);
            }
            if (_Bsball.isLeftDown)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isrightDown);
            }
        }
        // At a corner two blocks run in the same frame, and the later one reads the direction
        // flags as left by the earlier Move call.
        if (transform.position.y >= 18.07f)
        {
            if (!isSoundMove)
            {
                isSoundMove = true;
                AudioClip sound = SoundManager.Load("move");
                SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                StartCoroutine(DelayisSoundedMove());
            }
            if (_Bsball.isleftUp)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isLeftDown);
            }
            if (_Bsball.isrightUp)
            {
                _Bsball.Move(BS_Ball._MoveDirection.isrightDown);
            }
        }
    }
}

/*
 * Destroys its GameObject after a delay counted in real time, so a timeScale of 0 does not hold it
 * back. Meanwhile the child ChangeAlphaColor, disabled in Start, blinks at 0.05 s per phase.
 */
using UnityEngine;
using System.Collections;

public class DestroyChildScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponentInChildren<ChangeAlphaColor>().enabled = false;
        GetComponentInChildren<ChangeAlphaColor>().timechange = 0.05f;
    }
    public void _DestroyGameObj(float time)
    {
        StartCoroutine(DelayDestroy(time));
    }
    IEnumerator DelayDestroy(float v)
    {
        GetComponentInChildren<ChangeAlphaColor>().enabled = true;
        yield return new WaitForSecondsRealtime(v);
        Destroy(this.gameObject);
    }
}

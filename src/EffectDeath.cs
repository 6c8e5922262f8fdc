/*
 * Hides btnReset while this object is active and shows it again when disabled.
 */
using UnityEngine;

public class EffectDeath : MonoBehaviour
{
    public GameObject btnReset;
    void OnEnable()
    {
        btnReset.SetActive(false);
    }
    void OnDisable()
    {
        btnReset.SetActive(true);
    }
}

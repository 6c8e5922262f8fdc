using UnityEngine;

public class EffectDeath : MonoBehaviour
{
    public GameObject btnReset;
    void OnStart()
    {
        btnReset.SetActive(false);
    }
    /// <summary>
    /// Disabling the effect brings back the reset button.
    /// </summary>
    void OnDisable()
    {
        btnReset.SetActive(true);
    }
}

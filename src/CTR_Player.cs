using UnityEngine;

/// <summary>
/// On the Cross The Road player: a car (tag "Enemy") that touches it marks it dead for CTR_GameControl.
/// </summary>
public class CTR_Player : MonoBehaviour {
    public bool isdeath;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Enemy")) {
            isdeath = true;
        }
    }
}

/*
 * Deactivates the parent enemy object when this trigger touches any collider tagged CAR.
 */
using UnityEngine;

public class CYVIDOR_RacingCars_EnemyCheckCollCar : MonoBehaviour
{
    public GameObject ParrentEnemy;
    private void OnTriggerEnter2D(Collider2D OTHER) {
        if (OTHER.gameObject.CompareTag("CAR")) {
            ParrentEnemy.SetActive(false);
        }
    }
}

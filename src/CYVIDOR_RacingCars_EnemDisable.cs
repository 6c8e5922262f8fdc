/*
 * Scores an enemy car once it has moved below y = -1: it plays a sound, adds one to the car
 * counter and 10 to the score, records the high score, then deactivates the object.
 */
using Assets.Scripts.Singleton;
using UnityEngine;

public class CYVIDOR_RacingCars_EnemDisable : MonoBehaviour
{
    public float time = 0.25f;
    public float countime=0;
    public GameObject Anim;
    public bool isSounded;

    void Update() {
        if (transform.position.y < -1) {
            SoundManager.PlaySFX(SoundManager.Load("score"), duckingSetting: SoundDuckingSetting.DoNotDuck);
            Singleton<StorageLocal>.Instance.NumberCar++;
            Singleton<StorageLocal>.Instance.Score += 10;
            Singleton<StorageLocal>.Instance.SetHighScoreByNameGame(Singleton<StorageLocal>.Instance.Score, StorageLocal.TypeGame.RacingsCar);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reactivates every direct child of Anim so that a pooled car reappears complete before reuse.
    /// </summary>
    public void SetActiveAllObj() {
        for (int i = 0; i < Anim.transform.childCount; i++) {
            Anim.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}

/*
 * Runs one racing round: each physics step it forwards the stop flag and enemy interval to the
 * enemy manager, raises the level after every ten passed cars, and watches the player car for
 * death. Enemy speed is an interval, not a velocity: speedEnemyCars becomes the Automove step time
 * on the enemies' parent, so a lower value means faster cars. A death freezes play, shows an
 * effect for 0.8 s, then hands control to ManagePlayer.
 */
using Assets.Scripts.Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CYVIDOR_RacingCars_GameControl : MonoBehaviour {
    public bool _isStop;
    public bool isSpeedUp = false;
    public bool CanisSpeedUp;

    public GameObject ManageBarrier;
    public GameObject ManageEnemy;
    public GameObject _ManagePlayer;
    public GameObject Cars;
    public GameObject ControlEffectDeath;
    public GameObject ParrentEnemMoveSpeed;
    public int countdeath = 0;

    private float counttimespeedup;
    private bool IsSpeedUpSound;

    public float speedEnemyCars = 0.5f;
    public float realspeedEnemyCars;
    public int TotalSpeed = 1;

    void Start() {
        CanisSpeedUp = false;
        StartCoroutine(DelayCanSpeedUp());
        TotalSpeed = 1;
        realspeedEnemyCars = 0.5f;
    }

    /// <summary>
    /// The wait uses real time, so a zero timeScale does not delay it; boost input is ignored for
    /// the first half second.
    /// </summary>
    IEnumerator DelayCanSpeedUp() {
        yield return new WaitForSecondsRealtime(0.5f);
        CanisSpeedUp = true;
    }

    public void SetOnStart() {
        _isStop = false;
        isSpeedUp = false;
        CanisSpeedUp = true;
        Cars.SetActive(true);
        Cars.GetComponent<CYVIDOR_RacingCars_PlayerCar>().SetonStart();
        countdeath = 0;
        ManageBarrier.GetComponent<CYVIDOR_RacingCars_Manage_Barrier>().SetonStart();
        ManageEnemy.GetComponent<CYVIDOR_RacingCars_Manage_Enemy>().SetOnStart();
        ParrentEnemMoveSpeed.GetComponent<CYVIDOR_RacingCars_Automove>().enabled = true;
    }
    IEnumerator DelayStartPlayer() {
        yield return new WaitForSeconds(0.25f);
        Cars.GetComponent<CYVIDOR_RacingCars_PlayerCar>()._canmove(true);
    }
    /// <summary>
    /// Shortens the interval by step only while it is positive; at 0 or below, further level-ups
    /// leave it unchanged.
    /// </summary>
    public void SetSpeedRacingCarControl(float step) {
        if(realspeedEnemyCars > 0)
        {
            realspeedEnemyCars -= step;
        }
        else
        {
            return;
        }
    }

    void FixedUpdate() {
        ManageEnemy.GetComponent<CYVIDOR_RacingCars_Manage_Enemy>().SetIsStopEnemy(_isStop);
        
        // NumberCar is raised by each scored enemy; at ten the level rises, so for example the 0.5
        // s interval becomes 0.45 s, TotalSpeed goes from 1 to 2, and the counter restarts.
        if (Singleton<StorageLocal>.Instance.NumberCar >= 10)
        {
            SoundManager.PlaySFX(SoundManager.Load("levelup"), duckingSetting: SoundDuckingSetting.DoNotDuck);
            SetSpeedRacingCarControl(0.05f);
            counttimespeedup = 0;
            TotalSpeed++;
            Singleton<StorageLocal>.Instance.NumberCar = 0;
        }
        else
        {
            counttimespeedup += Time.deltaTime;
        }
        Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.RacingsCar, TotalSpeed);
        if (CanisSpeedUp)
        {
            if (isSpeedUp) {
                if (!IsSpeedUpSound) {
                    SoundManager.PlaySFX(SoundManager.Load("select"), duckingSetting: SoundDuckingSetting.DoNotDuck);
                    IsSpeedUpSound = true;
                }
                // An interval of 0 makes Automove step one unit on every frame, and the stored
                // speed is overwritten with 15 while the boost is held.
                speedEnemyCars = 0;
                Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.RacingsCar,15);
            } else {
                IsSpeedUpSound = false;
                speedEnemyCars = realspeedEnemyCars;
            }
        }
        ManageEnemy.GetComponent<CYVIDOR_RacingCars_Manage_Enemy>().SetSpeedEnemy(speedEnemyCars);
        if (Cars != null && Cars.GetComponent<CYVIDOR_RacingCars_PlayerCar>() != null) {
            // Runs once per round because of countdeath; _isStop takes effect on the next step,
            // when it is forwarded to the enemy manager.
            if (Cars.GetComponent<CYVIDOR_RacingCars_PlayerCar>().isdeath && countdeath==0) {
                isSpeedUp = false;
                ParrentEnemMoveSpeed.GetComponent<CYVIDOR_RacingCars_Automove>().enabled = false;
                Cars.GetComponent<CYVIDOR_RacingCars_PlayerCar>()._canmove(false);
                Cars.SetActive(false);
                _isStop = true;
                countdeath = 1;
                ControlEffectDeath.SetActive(true);
                StartCoroutine(delayeff());
            }
        }
    }
    /// <summary>
    /// Waits 0.8 s of scaled time for the death effect, then marks the death as the CAR mini-game
    /// and lets ManagePlayer handle it.
    /// </summary>
    IEnumerator delayeff() {
        yield return new WaitForSeconds(0.8f);
        ControlEffectDeath.SetActive(false);
        _ManagePlayer.GetComponent<ManagePlayer>().Name_GameMini = "CAR";
        _ManagePlayer.GetComponent<ManagePlayer>().PlayerIsdied = true;
        _ManagePlayer.GetComponent<ManagePlayer>().ControlDieUpdate();
    }
    /// <summary>
    /// Resets the state for the next entry, speed 1 as in Start.
    /// </summary>
    private void OnDisable()
    {
        // SetOnStart restores the player, barriers, spawner and automove but leaves the speed
        // fields alone, so they are reset here.
        SetOnStart();
        realspeedEnemyCars = 0.5f;
        TotalSpeed = 1;
    }
    GameObject GetMainCar(GameObject[] ListCars) {
        foreach (GameObject g in ListCars) {
            if (g.GetComponent<CYVIDOR_RacingCars_PlayerCar>() != null) {
                return g;
            }
        }
        return null;
    }
}

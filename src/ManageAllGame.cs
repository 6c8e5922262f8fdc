/*
 * Drives the seven-game selection menu and launches the chosen mini-game. The first press of Next,
 * Preview or _Accept only sets Started and hides the intro effects. Later Next and Preview presses
 * move _index round from 0 to 6, and each frame Update shows that game's preview effect and writes
 * its type to StorageLocal. A later _Accept sets Accept, after which Update turns every game off,
 * activates the selected one once, and clears isChecked. SetonStart brings the menu back with
 * score, lives and speeds reset.
 */
using UnityEngine;
using Assets.Scripts.Singleton;
using UnityEngine.SceneManagement;

public class ManageAllGame : MonoBehaviour {

    public GameObject TankGame;
    public GameObject FireFliesGame;
    public GameObject SnakeHunterGame;
    public GameObject RacingCars;
    public GameObject CrossTheRoad;
    public GameObject BrickShot;
    public GameObject Tetris;

    [Header("=====Effect=====")]
    public GameObject Eff10in1;
    public GameObject EffStart;

    [Header("=====Effect_Game=====")]
    public GameObject Enviroment;
    public GameObject EffRacingCars;
    public GameObject EffTank;
    public GameObject EffSnakeHunter;
    public GameObject EffCTR;
    public GameObject EffBrickShot;
    public GameObject EffFireFlies;
    public GameObject EffTetrisEffect;

    [Header("=====buttonControl_Game=====")]
    public GameObject BtnControl;
    /// <summary>
    /// Selected game: 0 racing, 1 tank, 2 snake, 3 cross the road, 4 brick shot, 5 fireflies, 6
    /// tetris, as in both switches in Update.
    /// </summary>
    public int _index;
    /// <summary>
    /// Set by each button press and cleared after a launch, so a game is launched only once per
    /// acceptance.
    /// </summary>
    public bool isChecked;
    public bool Accept;
    public bool Started;
    /// <summary>
    /// Wrap bound for _index; it must equal the number of cases in Update's switches.
    /// </summary>
    private int TotalGame = 7;
    /// <summary>
    /// Reset only by SetonStart; Next and Preview raise it on the first start press, but _Accept
    /// does not.
    /// </summary>
    private int countStart;
    /// <summary>
    /// Shared by the snake and racing launchers: whichever launches first only increments it, and
    /// every later launch of either runs its reset step.
    /// </summary>
    public int count;

    int CountCar;
    void Start() {
        SoundManager.PlayConnection("StartGame");
        count = 0;
        isChecked = false;
        Started = false;
        Accept = false;
        _index = 0;
        _SetStateEff(false);
        Singleton<StorageLocal>.Instance.Score = 0;
        // Lives are first set to 0, then 2 are added.
        Singleton<StorageLocal>.Instance.SetNumberLifeOfPlayer(0);
        Singleton<StorageLocal>.Instance.AddLifeToPlayer(2);
        Singleton<StorageLocal>.Instance.SetDefaultSpeedAll(0);
        Enviroment.SetActive(true);
        AdsManager.Instance.ShowBanner();
    }
    /// <summary>
    /// Returns to the menu: shows an interstitial and the banner, resets score, lives, speeds and
    /// menu state, disables every game, and shows the intro effects and buttons.
    /// </summary>
    public void SetonStart()
    {
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBanner();
        Singleton<StorageLocal>.Instance.Score = 0;
        Singleton<StorageLocal>.Instance.SetNumberLifeOfPlayer(0);
        Singleton<StorageLocal>.Instance.AddLifeToPlayer(2);
        Singleton<StorageLocal>.Instance.SetDefaultSpeedAll(0);
        SoundManager.PlayConnection("StartGame");
        count = 0;
        countStart = 0;
        SetDisAbleAll();
        isChecked = false;
        Started = false;
        Accept = false;
        _index = 0;
        _SetStateEff(false);
        EffStart.SetActive(true);
        Eff10in1.SetActive(true);
        BtnControl.SetActive(true);
        Enviroment.SetActive(true);
    }
    // Update is called once per frame
    void Update() {
        // Until the first button press, the intro effects are forced on every frame.
        if (Started) {
            EffStart.SetActive(false);
            Eff10in1.SetActive(false);
            // Once a game is accepted, the preview effects are hidden every frame; the launch
            // itself depends on isChecked.
            if (Accept) {
                _SetStateEff(false);
                if (isChecked) {
                    Enviroment.SetActive(true);
                    SoundManager.StopMusic();
                    SoundManager.PlaySFX(SoundManager.Load("startplay"), duckingSetting: SoundDuckingSetting.DoNotDuck);
                    switch (_index) {
                        case 0:
                            RacingsCarActive();
                            break;
                        case 1:
                            TankActive();
                            break;
                        case 2:
                            SnakeActive();
                            break;
                        case 3:
                            CrossTheRoadActive();
                            break;
                        case 4:
                            BrickShotActive();
                            break;
                        case 5:
                            FireFliesActive();
                            break;
                        case 6:
                            TetrisActive();
                            break;
                        default:
                            break;
                    }
                    // Clearing isChecked stops a relaunch on the next frame; Accept stays true
                    // until SetonStart.
                    isChecked = false;
                    AdsManager.Instance.HideBanner();
                }
            } else {
                // Before acceptance, the selected game's preview is shown; tank is the only case
                // that leaves Enviroment as it was.
                switch (_index) {
                    case 0:
                        EffRacingCars.SetActive(true);
                        Enviroment.SetActive(false);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.RacingsCar;
                        break;
                    case 1:
                        EffTank.SetActive(true);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.Tank;
                        break;
                    case 2:
                        EffSnakeHunter.SetActive(true);
                        Enviroment.SetActive(false);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.SnakeHunter;
                        break;
                    case 3:
                        EffCTR.SetActive(true);
                        Enviroment.SetActive(false);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.CrossTheRoad;
                        break;
                    case 4:
                        EffBrickShot.SetActive(true);
                        Enviroment.SetActive(false);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.BrickShot;
                        break;
                    case 5:
                        EffFireFlies.SetActive(true);
                        Enviroment.SetActive(false);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.FireFlies;
                        break;
                    case 6:
                        EffTetrisEffect.SetActive(true);
                        Enviroment.SetActive(false);
                        Singleton<StorageLocal>.Instance._type = StorageLocal.TypeGame.Tetris;
                        break;
                    default:
                        break;
                }
            }
        } else {
            Eff10in1.SetActive(true);
            EffStart.SetActive(true);
        }
    }

    /// <summary>
    /// Turns all seven preview effects on or off together; Enviroment and the intro effects are
    /// handled separately.
    /// </summary>
    public void _SetStateEff(bool state) {
        EffTank.SetActive(state);
        EffRacingCars.SetActive(state);
        EffSnakeHunter.SetActive(state);
        EffCTR.SetActive(state);
        EffBrickShot.SetActive(state);
        EffFireFlies.SetActive(state);
        EffTetrisEffect.SetActive(state);
    }

    public void Next() {
        SoundManager.PlaySFX(SoundManager.Load("move"), duckingSetting: SoundDuckingSetting.DoNotDuck);
        // The very first press only starts the menu at index 0 without moving; later presses step
        // the index.
        if (countStart == 0 && !Started) {
            Started = true;
            countStart++;
            isChecked = true;
            _SetStateEff(false);
        } else {
            _index++;
            CheckIndex();
            isChecked = true;
            _SetStateEff(false);
        }
    }
    public void Preview() {
        SoundManager.PlaySFX(SoundManager.Load("move"), duckingSetting: SoundDuckingSetting.DoNotDuck);
        if (countStart == 0 && !Started) {
            Started = true;
            countStart++;
            isChecked = true;
            _SetStateEff(false);
        } else {
            // Steps back with wrap-around, for example from 0 to 6.
            _index--;
            CheckIndex();
            isChecked = true;
            _SetStateEff(false);
        }
    }
    /// <summary>
    /// The first press starts the menu; only a later press, with the menu started and a selection
    /// pending, accepts and hides the buttons.
    /// </summary>
    public void _Accept() {
        SoundManager.PlaySFX(SoundManager.Load("move"), duckingSetting: SoundDuckingSetting.DoNotDuck);
        if (countStart == 0 && !Started) {
            Started = true;
            isChecked = true;
        } else {
            if (Started && isChecked) {
                Accept = true;
                BtnControl.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Wraps the index so that 7 becomes 0 and -1 becomes 6; it corrects only one step past either
    /// end.
    /// </summary>
    private void CheckIndex() {
        if (_index > TotalGame - 1) {
            _index = 0;
        } else if (_index < 0) {
            _index = TotalGame - 1;
        }
    }
    public void TankActive() {
        SetDisAbleAll();
        TankGame.SetActive(true);
    }
    public void FireFliesActive() {
        SetDisAbleAll();
        FireFliesGame.SetActive(true);
    }
    public void SnakeActive() {
        SetDisAbleAll();
        SnakeHunterGame.SetActive(true);
        // The first snake launch just counts; later ones find GameController by name and call its
        // SetOnStart.
        if (count != 0) {
            GameObject.Find("GameController").GetComponent<GameController>().SetOnStart();
        } else {
            count++;
        }
    }
    public void RacingsCarActive() {
        SetDisAbleAll();
        RacingCars.SetActive(true);
        if (count != 0) {
            // Later racing launches re-allow spawning on the enemy manager found by name.
            GameObject.Find("EnemyCarPooled").GetComponent<CYVIDOR_RacingCars_Manage_Enemy>().StopActiveCar = false;
        } else {
            count++;
        }
    }
    public void CrossTheRoadActive() {
        SetDisAbleAll();
        CrossTheRoad.SetActive(true);
    }
    public void BrickShotActive() {
        SetDisAbleAll();
        BrickShot.SetActive(true);
    }
    public void TetrisActive() {
        // Sets timeScale to 0, pausing scaled time such as Time.deltaTime, before Tetris is
        // activated and started.
        Time.timeScale = 0;
        SetDisAbleAll();
        Tetris.SetActive(true);
        Tetris.GetComponent<Game>().SetonStart();
        print("Tettris");
    }

    /// <summary>
    /// Clears leftovers from every game, then turns all seven game roots off.
    /// </summary>
    public void SetDisAbleAll() {
        // FindGameObjectsWithTag returns only active objects, so objects that are already inactive
        // are left untouched.
        GameObject[] TempEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        if (TempEnemy != null) {
            foreach (GameObject g in TempEnemy)
                g.SetActive(false);
        }
        GameObject[] TempFood = GameObject.FindGameObjectsWithTag("Food");
        if (TempFood != null) {
            foreach (GameObject g in TempFood)
                g.SetActive(false);
        }
        GameObject[] TempBullet = GameObject.FindGameObjectsWithTag("Bullet");
        if (TempBullet != null) {
            foreach (GameObject g in TempBullet)
                g.SetActive(false);
        }
        GameObject[] TempBulletEnemy = GameObject.FindGameObjectsWithTag("BulletEnemy");
        if (TempBulletEnemy != null) {
            foreach (GameObject g in TempBulletEnemy)
                g.SetActive(false);
        }
        GameObject[] TempBulletFireflies = GameObject.FindGameObjectsWithTag("BulletEnemy_fireflies");
        if (TempBulletFireflies != null) {
            foreach (GameObject g in TempBulletFireflies)
                g.SetActive(false);
        }
        GameObject[] Tempsnake = GameObject.FindGameObjectsWithTag("Snake");
        if (Tempsnake != null) {
            // Snake parts are destroyed rather than deactivated; Destroy takes effect at the end
            // of the frame.
            foreach (GameObject g in Tempsnake)
                Destroy(g);
        }
        GameObject[] Tempbarrier = GameObject.FindGameObjectsWithTag("Barrier");
        if (Tempbarrier != null) {
            foreach (GameObject g in Tempbarrier)
                g.SetActive(false);
        }
        GameObject[] TempCTR_Car_Complete = GameObject.FindGameObjectsWithTag("CTR_Player_Complete");
        if (TempCTR_Car_Complete != null) {
            foreach (GameObject g in TempCTR_Car_Complete)
                g.SetActive(false);
        }
        GameObject[] TempTetris = GameObject.FindGameObjectsWithTag("Tetromino");
        if (TempTetris != null) {
            // Tetromino objects are also destroyed, not deactivated.
            foreach (GameObject g in TempTetris)
                Destroy(g);
        }
        // Game roots are disabled last, after their tagged children have been found while still
        // active.
        BrickShot.SetActive(false);
        RacingCars.SetActive(false);
        TankGame.SetActive(false);
        FireFliesGame.SetActive(false);
        SnakeHunterGame.SetActive(false);
        CrossTheRoad.SetActive(false);
        Tetris.SetActive(false);
    }
}

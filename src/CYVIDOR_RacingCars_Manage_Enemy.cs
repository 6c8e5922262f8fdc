/*
 * Spawns pooled enemy cars at one of two spawn points while fewer than NumberCars objects tagged
 * Enemy are active, after a random delay. It then waits until the last spawned car has dropped to
 * y 16 or below before spawning the next. Spawned cars are parented under ParrrentAutomove, whose
 * Automove interval SetSpeedEnemy sets, so they all descend together.
 */
using UnityEngine;

public class CYVIDOR_RacingCars_Manage_Enemy : MonoBehaviour {
    public string NameOfEnemy = "EnemyCar";
    public float countime = 2;
    public float timeActive = 0.5f;
    public Transform[] ListPosActiveEnemy;
    public int NumberCars=5;
    public bool thefirstinstant = true;
    public ObjectPool obj;
    private int _Random;
    public bool CanActive = true;
    public bool StopActiveCar;
    public GameObject ParrrentAutomove;
    GameObject _LastCar;
    float r;
    void Start() {
        // The pool is found by object name once, at Start.
        obj = GameObject.Find("ObjectPooled").GetComponent<ObjectPool>();
    }

    public void SetOnStart()
    {
        thefirstinstant = true;
        CanActive = true;
    }

    void Update() {
        if (!StopActiveCar) {
            if(NumberCars > GetNumberCarEnemyActive()) {
                if (CanActive) {
                    // A fresh threshold in [0, 1.5) is drawn every frame, so the wait is random,
                    // and a spawn happens once the accumulated countime exceeds that frame's draw.
                    timeActive = Random.Range(0f, 1.5f);
                    if (countime > timeActive) {
                        SetupGameObject();
                        CanActive = false;
                        countime = 0;
                    }
                    countime += Time.deltaTime;
                } else {
                    if (_LastCar != null) {
                        // CanActive returns to true only here or in SetOnStart, which spaces cars
                        // by distance rather than by time.
                        if (_LastCar.transform.position.y <= 16) {
                            CanActive = true;
                            _LastCar = null;
                        }
                    }
                }
            } else {
                return;
            }
        }
    }
    private int GetNumberCarEnemyActive() {
        int count = 0;
        GameObject[] ListEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < ListEnemy.Length; i++) {
            if (ListEnemy[i].activeSelf) {
                count++;
            }
        }
        return count;
    }
    private void SetupGameObject() {
        
        // Integer Random.Range excludes the upper bound, so only spawn points 0 and 1 are used.
        _Random = Random.Range(0, 2);
        GameObject car = obj.GetObjectInPooled(NameOfEnemy);
        car.transform.position = ListPosActiveEnemy[_Random].position;
        // Parenting makes the car move with the shared Automove object.
        car.transform.parent = ParrrentAutomove.transform;
        car.GetComponent<CYVIDOR_RacingCars_EnemDisable>().SetActiveAllObj();
        car.SetActive(true);
        _LastCar = car;
    }
    public void SetIsStopEnemy(bool _Status) {
        StopActiveCar = _Status;
        GameObject[] ListEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        // Stop is set only on active enemies that carry the other control component.
        if (ListEnemy != null) {
            for (int i = 0; i < ListEnemy.Length; i++) {
                if (ListEnemy[i].activeSelf) {
                    if (ListEnemy[i].GetComponent<CYVIDOR_ff_Enemy_Control>() != null)
                    {
                        ListEnemy[i].GetComponent<CYVIDOR_ff_Enemy_Control>().Stop = _Status;
                    }
                }
            }
        }
    }
    public void SetSpeedEnemy(float Speed) {
        ParrrentAutomove.GetComponent<CYVIDOR_RacingCars_Automove>().timeAutomove = Speed;
    }
    public void SetTimeActiveEnemy(float time) {
        timeActive = Random.Range(0,time);
    }
    private void OnDisable()
    {
        StopActiveCar = false;
    }
}

/*
 * Spawns enemy tanks from an object pool at the ListPos spawn points while fewer than
 * NumberTankActive Enemy-tagged objects are active. It makes one spawn attempt every timeActive
 * seconds. Each spawn resets the tank's GridMove, gives it a random starting heading that depends
 * on the spawn point, clears its forward-collision flag and then activates it. Each time Score
 * passes 160 × TotalSpeed, TotalSpeed goes up and the next spawn applies a level-up. Setting
 * isStop halts both spawning and the score check.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Assets.Scripts.Singleton;
public class ManageActiveTankEnemy : MonoBehaviour {
    public Transform[] ListPos;
    /// <summary>
    /// Grows by one per spawn and is never cleared here. SetOnStart walks through it.
    /// </summary>
    public List<GameObject> ListEnemy = new List<GameObject>();
    public ObjectPool obj;
    public float timeActive = 2f;
    public int NumberTankActive = 5;
    public float countime;
    public string NamePref = string.Empty;
    public int NumberTank;    
    public bool isStop = false;
    public int TotalSpeed;
    public bool UpdateSpeed;
    // Use this for initialization
    void Start()
    {
        // Needs a scene object named ObjectPooled that carries an ObjectPool component.
        obj = GameObject.Find("ObjectPooled").GetComponent<ObjectPool>();
    }
    /// <summary>
    /// Puts difficulty and spawn timing back to their start values, and calls SetonStart2_E on each
    /// tracked tank. It walks a copy of the list, so the loop does not enumerate ListEnemy itself.
    /// </summary>
    void SetOnStart()
    {
        TotalSpeed = 0;
        timeActive = 2;
        countime = 0;
        foreach (GameObject item in ListEnemy.ToArray())
        {
            item.GetComponent<GridMove>().SetonStart2_E();
        }
    }
    /// <summary>
    /// Disabling the spawner puts the difficulty back to its start.
    /// </summary>
    void OnDisable()
    {
        SetOnStart();
    }
    /// <summary>
    /// Counts active Enemy-tagged objects across the whole scene, not only those in ListEnemy.
    /// FindGameObjectsWithTag returns only active objects.
    /// </summary>
    int GetNumberTankActive()
    {
        int countEnemy = 0;
        GameObject[] ListGoEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < ListGoEnemy.Length; i++)
        {
            if (ListGoEnemy[i].activeSelf == true)
            {
                countEnemy += 1;
            }
        }
        return countEnemy;
    }    
    /// <summary>
    /// Adds to, rather than sets, each enemy's speed, so level-ups stack: at TotalSpeed 1 each
    /// enemy gains 2, and at 2 it gains another 3. The tank being spawned is still inactive at this
    /// point, so it is not found.
    /// </summary>
    void UpdateSpeedAllEnemy(float speed)
    {
        GameObject[] ListGoEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        if (ListGoEnemy.Length > 0)
        {
            for (int i = 0; i < ListGoEnemy.Length; i++)
            {
                ListGoEnemy[i].GetComponent<GridMove>().moveSpeed += speed;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isStop == false)
        {
            NumberTank = GetNumberTankActive();
            
            // Both spawning and the score check below run only while fewer than NumberTankActive
            // enemies are active.
            if (NumberTank < NumberTankActive)
            {
                // countime resets after every attempt, so a blocked spawn point still costs a full
                // timeActive wait.
                if (countime > timeActive)
                {
                    // Picks from the first five spawn points, index 0 to 4, so ListPos needs at
                    // least five entries.
                    int random = Random.Range(0, 5);
                    // The point is skipped while its Boxcaster reports anything over it.
                    if (ListPos[random].GetComponent<CheckCollisionOtherObject>().Collissioned == false)//spawn when Collissioned false
                    {
                        GameObject go = obj.GetObjectInPooled(NamePref);
                        go.transform.parent = this.transform.parent;
                        go.transform.position = ListPos[random].position;
                        // SetonStart clears every heading, so one must be set afterwards.
                        go.GetComponent<GridMove>().SetonStart();
                        ListEnemy.Add(go);
                        //sprite and directc
                        if (random == 0 || random == 3 || random == 4)// 0 3 4 horizontal
                        {
                            // Range(0, 2) gives 0 or 1. Points 0 and 4 start the tank heading
                            // right or down, and point 3 right or up. The block below does the
                            // same with left.
                            int random2 = Random.Range(0, 2);
                            if (random == 0 || random == 4)
                            {
                                if (random2 == 0)
                                {
                                    go.GetComponent<GridMove>().isright = true;
                                }
                                else
                                {
                                    go.GetComponent<GridMove>().isdown = true;
                                }
                            }
                            else if (random == 3)
                            {
                                if (random2 == 0)
                                {
                                    go.GetComponent<GridMove>().isright = true;
                                }
                                else
                                {
                                    go.GetComponent<GridMove>().isup = true;
                                }
                            }


                        }
                        else if (random == 1 || random == 5 || random == 2)// 1 5 2 left
                        {
                            int random2 = Random.Range(0, 2);
                            if (random == 1 || random == 5)
                            {
                                if (random2 == 0)
                                {
                                    go.GetComponent<GridMove>().isleft = true;
                                }
                                else
                                {
                                    go.GetComponent<GridMove>().isdown = true;
                                }
                            }
                            else if (random == 2)
                            {
                                if (random2 == 0)
                                {
                                    go.GetComponent<GridMove>().isleft = true;
                                }
                                else
                                {
                                    go.GetComponent<GridMove>().isup = true;
                                }
                            }


                        }
                        // One level-up is applied per spawn. If TotalSpeed rises twice before the
                        // next spawn, only one speed-up happens, scaled by the latest TotalSpeed.
                        if (UpdateSpeed)
                        {

                            SoundManager.PlaySFX(SoundManager.Load("levelup"));
                            // The new tank's timeAutoMove drops by 0.5 × TotalSpeed, and both of
                            // its attack timers drop by 0.05.
                            go.GetComponent<GridMove>().setspeedAuto(0.5f * TotalSpeed, 1f * TotalSpeed, 0.05f, 0.05f);
                            UpdateSpeedAllEnemy(TotalSpeed + 1f);
                            // The spawn interval shrinks by 0.25 s per level-up: 2, 1.75, 1.5 and
                            // so on down to 0.5, where it stays.
                            if (timeActive > 0.5f)
                            {
                                timeActive -= 0.25f;
                            }
                            else
                            {
                                timeActive = 0.5f;
                            }                            
                            UpdateSpeed = false;
                        }
                        // The collision component is reused along with the tank, so clearing the
                        // flag keeps an old blocked state from stopping its first step.
                        go.GetComponent<CheckCollisionPlayer>().CheckCollisionForward = false;
                        go.SetActive(true);
                    }
                    countime = 0;
                }
                countime += Time.deltaTime;
                // The threshold rises 160 points per level. With TotalSpeed at 0 any positive
                // score, such as 10, starts level 1, and after that Score must pass 160, then 320.
                // At most one level is gained per frame, and the new TotalSpeed is passed to
                // StorageLocal for the Tank game.
                if (Singleton<StorageLocal>.Instance.Score>160*TotalSpeed)
                {
                    UpdateSpeed = true;
                    TotalSpeed += 1;
                    Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.Tank, TotalSpeed);
                }
            }
            else
            {
                return;
            }
        }
        
        
    }
}

/*
 * Records each barrier's starting position at Start, and SetonStart puts every recorded barrier
 * back there and reactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CYVIDOR_RacingCars_Manage_Barrier : MonoBehaviour
{
    public GameObject[] ListBarrier;
    public bool activeBarrier = true;
    public List<Vector2> ListPosBarrier;
    void Start()
    {
        foreach (GameObject c in ListBarrier)
        {
            c.SetActive(true);
            ListPosBarrier.Add(c.transform.position);
        }
    }
    public void SetonStart()
    {
        // Loops over the recorded positions, so it depends on Start having run; index i pairs each
        // position with its barrier.
        for (int i = 0; i < ListPosBarrier.Count; i++)
        {
            ListBarrier[i].transform.position = ListPosBarrier[i];
            ListBarrier[i].SetActive(true);
        }
    }
}

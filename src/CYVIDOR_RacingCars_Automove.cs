/*
 * Steps the object one unit down whenever accumulated frame time exceeds timeAutomove, so a
 * smaller interval means faster movement.
 */
using UnityEngine;

public class CYVIDOR_RacingCars_Automove : MonoBehaviour
{
    public float timeAutomove = 0.25f;
    public float countTimeAutoMove;
    void Update()
    {
        if (countTimeAutoMove > timeAutomove)
        {
            transform.position += new Vector3(0, -1, 0);
            countTimeAutoMove = 0;
        }
        countTimeAutoMove += Time.deltaTime;
    }
}

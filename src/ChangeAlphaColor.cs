/*
 * Blinks the SpriteRenderer while IsStop is false, hiding it for one timechange period and showing
 * it for the next; once IsStop is set, it shows the sprite a single time.
 */
using UnityEngine;

public class ChangeAlphaColor : MonoBehaviour
{
    public float counttime;
    public bool IsStop;
    public int count;
    public float timechange = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!IsStop)
        {
            // With timechange 1 the sprite is hidden for counttime 0 to 1, shown above 1 until 2,
            // then counttime resets to 0.
            if (counttime <= timechange)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;

            }
            else if (counttime > timechange && counttime < timechange * 2)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                counttime = 0;
            }
            counttime += Time.deltaTime;
        }
        else
        {
            if (count == 0)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
                count = 1;
            }
        }
    }
}

/*
 * Looks up the GameObject named "Snake" and records this object's index in that object's
 * SnackMove.BodyParts list as myOrder.
 */
using UnityEngine;

public class SnakeBody : MonoBehaviour {

    /// <summary>
    /// Limits the inspector value to the range 0 to 1.
    /// </summary>
    [Range(0, 1)]
    public float overTime = 0.5f;

	int myOrder = 0;
	Transform head;
	Vector3 movermentVelocity;
	// Use this for initialization
	void Start () 
    {
		// GameObject.Find returns null when no object is named "Snake", and reading transform then
		// throws a NullReferenceException.
		head =GameObject.Find("Snake").transform;
		
		// If this object is not in the list, myOrder stays 0; if it appears more than once, the
		// last index wins.
		for (int i = 0; i < head.GetComponent<SnackMove>().BodyParts.Count; i++)
        {
            
            if (gameObject == head.GetComponent<SnackMove>().BodyParts[i].gameObject)
            {
                this.myOrder = i;
            }

        }
	}
	
	void FixedUpdate ()
    {
       
        

    }

}

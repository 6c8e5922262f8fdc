/*
 * One node in a singly linked chain of snake segments. On any trigger contact it reports the other
 * collider's tag through the static hit action, then destroys the other object if it is Food.
 */
using UnityEngine;
using System;

public class Snake : MonoBehaviour {
	public Snake next;
    /// <summary>
    /// Static, so each subscriber hears contacts from every segment; it is null with no
    /// subscribers, hence the check below.
    /// </summary>
    public static Action<string> hit;
    public void Setnext (Snake IN)
	{
		next = IN;
		
    }

	public Snake GetNext()
	{
		return next; 
	}

    public void RemoveTail()
    {
		Destroy(this.gameObject);

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (hit !=null)
        {
            hit((other.transform.tag)); //action
        }

		// hit has already been raised for this contact, Food included, before the food object is
		// removed.
		if (other.tag =="Food")
        {
			Destroy(other.gameObject);
        }
    }
}

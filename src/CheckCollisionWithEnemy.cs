using UnityEngine;
/// <summary>
/// Matches Enemy triggers but takes no action.
/// </summary>
public class CheckCollisionWithEnemy : MonoBehaviour {
    // Use this for initialization
    void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
        }
    }
}

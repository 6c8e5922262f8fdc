using UnityEngine;

/// <summary>
/// Holds a Tank reference only. It has no behaviour of its own.
/// </summary>
public class GameControl_Tank : MonoBehaviour {
    public GameObject Tank;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

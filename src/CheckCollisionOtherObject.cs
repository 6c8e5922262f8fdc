using UnityEngine;

/// <summary>
/// Mirrors whether the Boxcaster currently reports any hit objects. Spawning reads this to skip
/// occupied points.
/// </summary>
public class CheckCollisionOtherObject : MonoBehaviour {
    public Boxcaster _Boxcast;
    public bool Collissioned;
    // Use this for initialization
    void Start () {
        _Boxcast = GetComponent<Boxcaster>();
    }
	
	// Update is called once per frame
	void Update () {
        // This assumes hitGO is never null. A null array would throw here.
        if (_Boxcast.hitGO.Length == 0)
        {
            Collissioned = false;
        }
        else
        {
            Collissioned = true;
        }
    }
}

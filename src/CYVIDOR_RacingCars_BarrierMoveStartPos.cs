using UnityEngine;

public class CYVIDOR_RacingCars_BarrierMoveStartPos : MonoBehaviour {
    public Transform posUp;// So sánh với vị trí cuối của Object
    public Transform posDown;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // At or below posDown the object jumps back to posUp's height, keeping x, so barriers
        // loop; z is forced to 0.
        if (gameObject.transform.position.y <= posDown.position.y)
        {
            gameObject.transform.position = new Vector3(transform.position.x,posUp.position.y,0);
        }
    }
}

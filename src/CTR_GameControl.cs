using UnityEngine;

public class CTR_GameControl : MonoBehaviour {
    public void InstantNewPlayer(Vector3 pos) {
    }
}

using UnityEngine;

public class GameController : MonoBehaviour {
    public void SetOnStart() {
    }
}

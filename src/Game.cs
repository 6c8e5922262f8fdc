using UnityEngine;

public class Game : MonoBehaviour {
    public void SetonStart() {
    }
}

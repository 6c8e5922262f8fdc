using UnityEngine;

/// <summary>
/// One brick set of BS_BrickControl: the bricks are its children.
/// </summary>
public class BS_ManageBrick : MonoBehaviour {
    /// <summary>
    /// True once every brick of the set is inactive.
    /// </summary>
    public bool DisabledAll {
        get {
            for (int i = 0; i < transform.childCount; i++) {
                if (transform.GetChild(i).gameObject.activeSelf) {
                    return false;
                }
            }
            return true;
        }
    }

    public void SetActiveAllObj() {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
            transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}

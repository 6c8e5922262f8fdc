using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Casts a box from this object every frame, along direction turned with the object, and keeps the GameObjects it
/// meets in hitGO; its own object is left out, and hitGO is never null.
/// </summary>
public class Boxcaster : MonoBehaviour {
    public Vector2 size = Vector2.one;
    public Vector2 direction = Vector2.zero;
    public float distance = 0;
    public GameObject[] hitGO = new GameObject[0];

    void Update () {
        List<GameObject> hits = new List<GameObject>();
        foreach (RaycastHit2D hit in Physics2D.BoxCastAll(transform.position, size, 0, transform.rotation * direction, distance)) {
            if (hit.collider.gameObject != gameObject) {
                hits.Add(hit.collider.gameObject);
            }
        }
        hitGO = hits.ToArray();
    }
}

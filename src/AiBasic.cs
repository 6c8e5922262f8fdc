using UnityEngine;

/// <summary>
/// An auto tank's AI switch: while ischecked is set, GridMove keeps its heading when the forward probe is blocked.
/// </summary>
public class AiBasic : MonoBehaviour {
    public bool ischecked;
}

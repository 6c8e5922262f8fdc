/*
 * Reads joystick axes each physics step, drops any direction that would turn the snake straight
 * back on itself, and passes the last accepted direction to GridtoMove's input. BodyParts is the
 * list SnakeBody searches to find its own position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnackMove : MonoBehaviour {
    public GridtoMove _GridMove;

    /// <summary>
    /// Static, so every instance shares it and Start does not reset it; a new snake begins with the
    /// last accepted direction.
    /// </summary>
    private static Vector2 _Inputmove = UnityEngine.Vector2.zero;
    public List<Transform> BodyParts = new List<Transform>();
    public bool iseat;
    List<Texture2D> snakeIcon = new List<Texture2D>();
    void Start () {
        _GridMove = GetComponent<GridtoMove>();
		iseat = true;
    }
  
    
    void FixedUpdate()
    {
        Vector2 ControlDir = new Vector2(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
        // Moving left at (-1, 0) and pressing right at (1, 0) zeroes the input, so the snake keeps
        // going left.
        if ((ControlDir.x > 0 && _Inputmove.x < 0))
        {
            ControlDir = Vector2.zero;
        }
        if ((ControlDir.x < 0 && _Inputmove.x > 0))
        {
            ControlDir = Vector2.zero;
        }

        if ((ControlDir.y < 0 && _Inputmove.y > 0))
        {
            ControlDir = Vector2.zero;
        }
        if ((ControlDir.y > 0 && _Inputmove.y < 0))
        {
            ControlDir = Vector2.zero;
        }

        // Zero input keeps the previous direction, so the snake keeps moving when the stick is
        // released.
        if (ControlDir != Vector2.zero)
        {
            _Inputmove = ControlDir;
        }

        _GridMove.input = _Inputmove;
    }
}

/*
 * Moves the object one grid cell per step in the direction of input's signs, starting a coroutine
 * whenever input is nonzero and no move is running. Vertical orientation maps input.y to y, while
 * Horizontal maps it to z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridtoMove : MonoBehaviour {

    enum Orientation { Horizontal, Vertical };
    [SerializeField]
    private Orientation gridOrientation = Orientation.Vertical;
    [SerializeField]
    private bool allowDiagonals = false;
    [SerializeField]
    private bool correctDiagonalSpeed = true;
    public Vector2 input = Vector2.zero;
    public bool isMoving;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float t;
    private float factor;
    public float moveSpeed = 3f;
    public float gridSize = 1f;

    private void Start() {
        isMoving = false;

    }

    public void Update() {
        if (!isMoving) {
            if (input != Vector2.zero) {
                StartCoroutine(move(transform));
            }
        }
    }

    private void OnDisable() {
        isMoving = false;
    }

    public IEnumerator move(Transform transform) {
        isMoving = true;
        startPosition = transform.position;
        t = 0;

        if (gridOrientation == Orientation.Horizontal) {

            // Math.Sign drops magnitude, so input (0.3, -2) moves one cell in +x and one cell down
            // in y under Vertical orientation.
            endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize,
            startPosition.y, startPosition.z + System.Math.Sign(input.y) * gridSize);
        } else {

            endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize,
            startPosition.y + System.Math.Sign(input.y) * gridSize, startPosition.z);
        }

        if (allowDiagonals && correctDiagonalSpeed && input.x != 0 && input.y != 0) {
            factor = 0.7071f;
        } else {
            factor = 1f;
        }

        while (t < 1f) {
            // t grows by moveSpeed/gridSize per second; with 3 and 1 a cell takes about 0.33 s,
            // and a corrected diagonal takes about 0.47 s.
            t += Time.deltaTime * (moveSpeed / gridSize) * factor;
            // Lerp clamps t at 1, so the last frame lands exactly on endPosition.
            transform.position = Vector3.Lerp(startPosition, endPosition, t);
            yield return null;
        }
        isMoving = false;
        yield return 0;
    }
}

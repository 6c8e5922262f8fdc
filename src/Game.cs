using System.Collections;
using UnityEngine;
using CnControls;
using Assets.Scripts.Singleton;

/// <summary>
/// Tetris on a 10 by 20 board of unit cells: the falling piece moves by the joystick, turns once
/// per press of fire and lands on the floor or on other blocks; full rows blink away, the rows
/// above come down, and a new piece without room ends the game.
/// </summary>
public class Game : MonoBehaviour {

    public GameObject[] Tetrominoes;
    const int Width = 10;
    const int Height = 20;
    const float BlinkTime = 0.3f;
    Transform[,] grid = new Transform[Width, Height];
    GameObject current;
    GameObject next;
    float fallTime;
    float moveTime;
    int lastDir;
    bool wasFire;
    int rows;
    int TotalSpeed;
    ManagePlayer _ManagePlayer;

    public void SetonStart() {
        StopAllCoroutines();
        for (int i = 0; i < transform.childCount; i++)
            Destroy(transform.GetChild(i).gameObject);
        grid = new Transform[Width, Height];
        rows = 0;
        TotalSpeed = 0;
        Singleton<StorageLocal>.Instance.Score = 0;
        Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.Tetris, TotalSpeed);
        _ManagePlayer = GameObject.Find("ManageGame").GetComponent<ManagePlayer>();
        Time.timeScale = 1;
        next = Tetrominoes[Random.Range(0, Tetrominoes.Length)];
        SpawnNext();
    }

    // FixedUpdate, so the game stands still while timeScale is 0 (pause).
    void FixedUpdate() {
        if (current == null)
            return;
        float h = CnInputManager.GetAxis("Horizontal");
        int dir = h > 0.5f ? 1 : (h < -0.5f ? -1 : 0);
        // A push moves one cell at once; held, the piece goes on a cell every 0.1 s.
        moveTime -= Time.deltaTime;
        if (dir != 0 && (dir != lastDir || moveTime <= 0)) {
            Move(new Vector3(dir, 0, 0));
            moveTime = 0.1f;
        }
        lastDir = dir;
        // Fire may be held over many frames: a piece turns once per press.
        bool fire = CnInputManager.GetButton("Fire1") || Input.GetKey(KeyCode.Space);
        if (fire && !wasFire)
            Turn();
        wasFire = fire;
        // Each speed level shortens the wait between rows; down drops a row every other step.
        fallTime += Time.deltaTime;
        float interval = CnInputManager.GetAxis("Vertical") < -0.5f ? 0.03f : 0.5f / (1 + TotalSpeed * 0.25f);
        if (fallTime >= interval) {
            fallTime = 0;
            if (!Move(new Vector3(0, -1, 0)))
                Land();
        }
    }

    bool Move(Vector3 step) {
        current.transform.position += step;
        if (Valid())
            return true;
        current.transform.position -= step;
        return false;
    }

    void Turn() {
        Quaternion old = current.transform.rotation;
        current.transform.rotation = old * Quaternion.Euler(0, 0, -90);
        if (!Valid())
            current.transform.rotation = old;
    }

    bool Valid() {
        for (int i = 0; i < current.transform.childCount; i++) {
            Vector3 p = current.transform.GetChild(i).position;
            int x = Mathf.RoundToInt(p.x), y = Mathf.RoundToInt(p.y);
            if (x < 0 || x >= Width || y < 0 || y >= Height || grid[x, y] != null)
                return false;
        }
        return true;
    }

    void Land() {
        for (int i = 0; i < current.transform.childCount; i++) {
            Transform block = current.transform.GetChild(i);
            grid[Mathf.RoundToInt(block.position.x), Mathf.RoundToInt(block.position.y)] = block;
        }
        current = null;
        StartCoroutine(ClearRows());
    }

    /// <summary>
    /// Full rows blink and go, the rows above come down once the blink is over, then the next
    /// piece comes; each row adds 10 to the score, and every 2 rows raise the speed level.
    /// </summary>
    IEnumerator ClearRows() {
        bool[] full = new bool[Height];
        int count = 0;
        for (int y = 0; y < Height; y++) {
            full[y] = true;
            for (int x = 0; x < Width; x++)
                full[y] &= grid[x, y] != null;
            if (full[y]) {
                for (int x = 0; x < Width; x++) {
                    grid[x, y].GetComponent<DestroyChildScript>()._DestroyGameObj(BlinkTime);
                    grid[x, y] = null;
                }
                count++;
            }
        }
        if (count > 0) {
            rows += count;
            TotalSpeed = rows / 2;
            Singleton<StorageLocal>.Instance.Score += 10 * count;
            Singleton<StorageLocal>.Instance.SetHighScoreByNameGame(Singleton<StorageLocal>.Instance.Score, StorageLocal.TypeGame.Tetris);
            Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.Tetris, TotalSpeed);
            yield return new WaitForSeconds(BlinkTime);
            int down = 0;
            for (int y = 0; y < Height; y++) {
                if (full[y]) {
                    down++;
                } else if (down > 0) {
                    for (int x = 0; x < Width; x++) {
                        if (grid[x, y] != null) {
                            grid[x, y].position += new Vector3(0, -down, 0);
                            grid[x, y - down] = grid[x, y];
                            grid[x, y] = null;
                        }
                    }
                }
            }
        }
        SpawnNext();
    }

    /// <summary>
    /// The piece shown as next starts at its prefab's place; Control_txt shows a copy of the new
    /// next prefab, which has no script of its own to move it. No room for it ends the game.
    /// </summary>
    void SpawnNext() {
        current = Instantiate(next);
        current.transform.parent = transform;
        fallTime = 0;
        next = Tetrominoes[Random.Range(0, Tetrominoes.Length)];
        FindObjectOfType<Control_txt>().SetLifePlayerTetrisGame(next);
        if (!Valid()) {
            current = null;
            _ManagePlayer.ResetGame();
        }
    }
}

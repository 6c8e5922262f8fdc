using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Singleton;

/// <summary>
/// Runs Snake Hunter: each cell the head leaves gets a body segment and the tail goes, unless
/// food was eaten; food scores and speeds the head up, and touching anything else is a death.
/// </summary>
public class GameController : MonoBehaviour {
    public GameObject Head;
    public GameObject BodyPrefab;
    public GameObject FoodPrefab;
    /// <summary>
    /// The field's cells run from (0, 0) to (Width - 1, Height - 1); walls stand around it.
    /// </summary>
    public int Width;
    public int Height;
    private GridtoMove _GridMove;
    private ManagePlayer _ManagePlayer;
    private GameObject _Food;
    /// <summary>
    /// The chain runs from Tail through GetNext to Neck, the segment next to the head.
    /// </summary>
    private Snake Tail;
    private Snake Neck;
    private Vector3 LastPos;
    private int Grow;

    void Awake() {
        _GridMove = Head.GetComponent<GridtoMove>();
        _ManagePlayer = GameObject.Find("ManageGame").GetComponent<ManagePlayer>();
    }

    /// <summary>
    /// The menu calls SetOnStart only on some entries, so every entry starts a round here.
    /// Assigned rather than added, so a controller whose scene was dropped without OnDisable is
    /// not called either.
    /// </summary>
    void OnEnable() {
        Snake.hit = OnHit;
        SetOnStart();
    }

    void OnDisable() {
        Snake.hit -= OnHit;
    }

    /// <summary>
    /// Clears the old body and food; the new round starts at the field's centre with the head
    /// alone, growing two segments on its first steps.
    /// </summary>
    public void SetOnStart() {
        for (Snake s = Tail; s != null; s = s.GetNext()) {
            s.RemoveTail();
        }
        if (_Food != null) {
            Destroy(_Food);
        }
        Tail = null;
        Neck = null;
        Grow = 2;
        LastPos = new Vector3(Width / 2, Height / 2, 0);
        Head.transform.position = LastPos;
        _GridMove.enabled = true;
        SetSpeed();
        // A restart that runs after the game was left places no food in another game.
        if (gameObject.activeInHierarchy) {
            InstantFood();
        }
    }

    /// <summary>
    /// The head passes into the next cell halfway through its step: the cell it left gets a
    /// segment, half a cell away from its half-cell box, so the two do not touch.
    /// </summary>
    void FixedUpdate() {
        Vector3 cell = new Vector3(Mathf.RoundToInt(Head.transform.position.x), Mathf.RoundToInt(Head.transform.position.y), 0);
        if (_GridMove.enabled && cell != LastPos) {
            Snake s = Instantiate(BodyPrefab, LastPos, Quaternion.identity).GetComponent<Snake>();
            if (Tail == null) {
                Tail = s;
            } else {
                Neck.Setnext(s);
            }
            Neck = s;
            if (Grow > 0) {
                Grow--;
            } else {
                Snake t = Tail;
                Tail = t.GetNext();
                // Destroy waits for the frame's end: the cell the tail leaves is free on this step.
                t.gameObject.SetActive(false);
                t.RemoveTail();
            }
            LastPos = cell;
        }
    }

    /// <summary>
    /// A head that GridtoMove no longer moves is dead: nothing more counts until a new round.
    /// </summary>
    void OnHit(string tag) {
        if (!_GridMove.enabled) {
            return;
        }
        if (tag == "Food") {
            SoundManager.PlaySFX(SoundManager.Load("score"));
            Grow++;
            Singleton<StorageLocal>.Instance.Score += 10;
            Singleton<StorageLocal>.Instance.SetHighScoreByNameGame(Singleton<StorageLocal>.Instance.Score, StorageLocal.TypeGame.SnakeHunter);
            SetSpeed();
            InstantFood();
        } else {
            _GridMove.StopAllCoroutines();
            _GridMove.enabled = false;
            StartCoroutine(ActiveEffectDeath());
        }
    }

    /// <summary>
    /// One speed level per 50 points; level 1 moves the head 3 cells a second, each level one more.
    /// </summary>
    void SetSpeed() {
        int TotalSpeed = 1 + Singleton<StorageLocal>.Instance.Score / 50;
        _GridMove.moveSpeed = 2 + TotalSpeed;
        Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.SnakeHunter, TotalSpeed);
    }

    /// <summary>
    /// Food goes on a random cell that is neither the head's nor the body's.
    /// </summary>
    void InstantFood() {
        List<Vector3> free = new List<Vector3>();
        for (int x = 0; x < Width; x++) {
            for (int y = 0; y < Height; y++) {
                free.Add(new Vector3(x, y, 0));
            }
        }
        free.Remove(LastPos);
        for (Snake s = Tail; s != null; s = s.GetNext()) {
            free.Remove(s.transform.position);
        }
        _Food = Instantiate(FoodPrefab, free[Random.Range(0, free.Count)], Quaternion.identity);
    }

    IEnumerator ActiveEffectDeath() {
        _ManagePlayer.Eff.transform.position = Head.transform.position;
        _ManagePlayer.Eff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        _ManagePlayer.Eff.SetActive(false);
        _ManagePlayer.Name_GameMini = "Snake";
        _ManagePlayer.PlayerIsdied = true;
        _ManagePlayer.ControlDieUpdate();
    }
}

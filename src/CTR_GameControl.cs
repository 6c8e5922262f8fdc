using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using Assets.Scripts.Singleton;

/// <summary>
/// Runs Cross The Road: the player steps a cell per press inside the field, the lanes of cars go round, a player
/// that reaches the far side scores and stays there as a marker, the cars speed up with the score, and a car that
/// touches the player is a death handed to ManagePlayer, which later calls InstantNewPlayer.
/// </summary>
public class CTR_GameControl : MonoBehaviour {

    public GameObject PlayerPrefab;
    /// <summary>Each lane's cars are its children; LaneSpeed gives the lane's cells per second, its sign the way.</summary>
    public Transform[] Lanes;
    public float[] LaneSpeed;
    public float LimitLeft = 0.5f;
    public float LimitRight = 9.5f;
    public float FarSide = 8.5f;
    /// <summary>A car past one of these comes round from the other.</summary>
    public float CarLeft = -1f;
    public float CarRight = 11f;
    public int ScoreCross = 10;
    public int ScoreSpeedUp = 20;
    public float Addspeed = 0.25f;
    public int TotalSpeed;
    private GameObject Player;
    private List<GameObject> ListCompleted = new List<GameObject>();
    private ManagePlayer _ManagePlayer;

    /// <summary>
    /// Every entry starts clean: leaving the game only hides the markers and the cars (tag "Enemy"), so the markers
    /// are destroyed here and the cars shown again.
    /// </summary>
    void OnEnable() {
        _ManagePlayer = GameObject.Find("ManageGame").GetComponent<ManagePlayer>();
        foreach (GameObject G in ListCompleted) {
            Destroy(G);
        }
        ListCompleted.Clear();
        foreach (Transform Lane in Lanes) {
            for (int i = 0; i < Lane.childCount; i++) {
                Lane.GetChild(i).gameObject.SetActive(true);
            }
        }
        TotalSpeed = 0;
        InstantNewPlayer(_ManagePlayer.ArrPos[0].position);
    }

    /// <summary>
    /// Replaces the current player, if any, so a late call from ManagePlayer never leaves two.
    /// </summary>
    public void InstantNewPlayer(Vector3 pos) {
        if (Player != null) {
            Destroy(Player);
        }
        Player = Instantiate(PlayerPrefab, pos, Quaternion.identity);
        Player.transform.parent = transform;
    }

    void FixedUpdate() {
        for (int i = 0; i < Lanes.Length; i++) {
            float speed = LaneSpeed[i] * (1 + Addspeed * TotalSpeed);
            for (int j = 0; j < Lanes[i].childCount; j++) {
                Transform Car = Lanes[i].GetChild(j);
                Vector3 pos = Car.position + new Vector3(speed * Time.deltaTime, 0, 0);
                if (pos.x > CarRight) {
                    pos.x -= CarRight - CarLeft;
                } else if (pos.x < CarLeft) {
                    pos.x += CarRight - CarLeft;
                }
                Car.position = pos;
            }
        }
    }

    void Update() {
        // Each ScoreSpeedUp points raise the level by one; the cars go Addspeed of their lane speed faster a level.
        if (Singleton<StorageLocal>.Instance.Score >= ScoreSpeedUp * (TotalSpeed + 1)) {
            TotalSpeed++;
            Singleton<StorageLocal>.Instance._SetSpeedByGame(StorageLocal.TypeGame.CrossTheRoad, TotalSpeed);
            SoundManager.PlaySFX(SoundManager.Load("levelup"));
        }
        if (Player == null) {
            return;
        }
        GridtoMove _Grid = Player.GetComponent<GridtoMove>();
        if (Player.GetComponent<CTR_Player>().isdeath) {
            StartCoroutine(ActiveEffectDeath());
            return;
        }
        if (!_Grid.isMoving && Player.transform.position.y >= FarSide) {
            _Grid.input = Vector2.zero;
            Player.tag = "CTR_Player_Complete";
            ListCompleted.Add(Player);
            Player = null;
            Singleton<StorageLocal>.Instance.Score += ScoreCross;
            Singleton<StorageLocal>.Instance.SetHighScoreByNameGame(Singleton<StorageLocal>.Instance.Score, StorageLocal.TypeGame.CrossTheRoad);
            SoundManager.PlaySFX(SoundManager.Load("score"));
            InstantNewPlayer(_ManagePlayer.ArrPos[0].position);
            return;
        }
        // One axis at a time, the vertical on a tie; a step that would leave the field is dropped.
        Vector2 dir = new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));
        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y)) {
            dir.y = 0;
        } else {
            dir.x = 0;
        }
        Vector3 to = Player.transform.position + new Vector3(System.Math.Sign(dir.x), System.Math.Sign(dir.y), 0);
        if (to.x < LimitLeft || to.x > LimitRight || to.y < _ManagePlayer.ArrPos[0].position.y) {
            dir = Vector2.zero;
        }
        _Grid.input = dir;
    }

    /// <summary>
    /// Leaving during the death effect stops ActiveEffectDeath, so the effect is put out here.
    /// </summary>
    void OnDisable() {
        _ManagePlayer.Eff.SetActive(false);
    }

    IEnumerator ActiveEffectDeath() {
        Destroy(Player);
        Player = null;
        _ManagePlayer.Eff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        _ManagePlayer.Eff.SetActive(false);
        _ManagePlayer.Name_GameMini = "CTR_Player";
        _ManagePlayer.PlayerIsdied = true;
        _ManagePlayer.ControlDieUpdate();
    }
}

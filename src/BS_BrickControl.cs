/*
 * Steps through a list of brick sets and shows one at a time. Once BS_ManageBrick reports the
 * current set fully cleared, it restores that set's bricks, hides it and runs a 0.8 s reset effect
 * before showing the next set. Actived stops Update from acting again while that coroutine runs,
 * and the coroutine clears it at the end. Each cleared set also calls
 * BS_GameController.SetOnStart(2f), the level-up path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BS_BrickControl : MonoBehaviour
{
    public GameObject EffReSet;
    public List<GameObject> _ListObj;
    private BS_GameController _GameCtrl;
    private int _index;
    public bool Actived = false;
    // Use this for initialization
    void Start()
    {
        _ListObj[0].SetActive(true);
        for (int i = 1; i < _ListObj.Count; i++)
        {
            _ListObj[i].SetActive(false);
        }
        _GameCtrl = GameObject.FindGameObjectWithTag("BS_GameController").GetComponent<BS_GameController>();
    }
    public void SetOnStart()
    {
        _index = 0;
        // A reset effect cut short by leaving the game is cleared here.
        Actived = false;
        EffReSet.SetActive(false);
        _ListObj[0].SetActive(true);
        for (int i = 1; i < _ListObj.Count; i++)
        {
            _ListObj[i].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Actived == false)
        {
            // Once _index runs past the list, all sets are restored and counting restarts at 0.
            if (_index < _ListObj.Count)
            {
                if (_ListObj[_index].GetComponent<BS_ManageBrick>().DisabledAll)
                {
                    AudioClip sound = SoundManager.Load("score");
                    SoundManager.PlaySFX(sound, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                    _ListObj[_index].GetComponent<BS_ManageBrick>().SetActiveAllObj();
                    _ListObj[_index].SetActive(false);
                    _index++;
                    StartCoroutine(EffResetDelay());
                    Actived = true;
                }
            }
            else
            {
                SetActiveObj();
                _index = 0;
            }
        }
    }
    public void SetActiveObj()
    {
        foreach (GameObject o in _ListObj)
        {
            o.GetComponent<BS_ManageBrick>().SetActiveAllObj();
        }
    }
    IEnumerator EffResetDelay()
    {
        _GameCtrl.SetActiveBallAndPlayer(false);
        EffReSet.SetActive(true);
        // WaitForSeconds uses scaled time, so the 0.8 s effect stretches or stops with
        // Time.timeScale.
        yield return new WaitForSeconds(0.8f);
        EffReSet.SetActive(false);
        _GameCtrl.SetOnStart(2f);
        // Example with three sets: clearing set 2 raises _index to 3, and the else branch wraps it
        // to 0 and shows set 0 again.
        if (_index < _ListObj.Count) { _ListObj[_index].SetActive(true); }
        else
        {
            _index = 0;
            _ListObj[_index].SetActive(true);
        }
        Actived = false;
    }
}

/*
 * Handles the in-game menu buttons and applies two flags every frame. _isPause shows the pause
 * panel and sets Time.timeScale to 0 or 1, and _isvolume sets the SoundManager volume and the
 * sound label on Control_txt. Most handlers play the select sound and change these flags, while
 * the video choices also call ManagePlayer to grant lives or reset the game. Start reads
 * ManageAllGame and ManagePlayer with GetComponent, so both must be on this same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Scripts.Singleton;

public class Control_ButtonGame : MonoBehaviour
{
    public GameObject _PauseGame;
    public GameObject _BtnControl;
    ManageAllGame _Manage;
    ManagePlayer _ManagePlayer;

    public bool _isPause;
    bool _isvolume = true;
    // Use this for initialization
    void Start()
    {
        _isPause = false;
        _Manage = GetComponent<ManageAllGame>();
        _ManagePlayer = GetComponent<ManagePlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The pause state is written every frame, so this line overrides any timeScale set
        // elsewhere.
        if (_isPause)
        {
            _PauseGame.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            _PauseGame.SetActive(false);
            Time.timeScale = 1;
        }
        if (_isvolume)
        {
            SoundManager.SetVolume(1f);
            FindObjectOfType<Control_txt>().SettxtVolume("Sound:ON");
        }
        else
        {
            SoundManager.SetVolume(0);
            FindObjectOfType<Control_txt>().SettxtVolume("Sound:OFF");
        }
    }
    public void ExitMenuGame()
    {
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBanner();
        SoundManager.PlaySFX(SoundManager.Load("select"));
        _Manage.SetonStart();
        _PauseGame.SetActive(false);
        _isPause = false;
        _BtnControl.SetActive(true);
    }
    public void ShowPauseGame()
    {
        SoundManager.PlaySFX(SoundManager.Load("select"));
        _isPause = !_isPause;
    }
    public void Continue()
    {
        SoundManager.PlaySFX(SoundManager.Load("select"));
        _isPause = false;
    }
    public void Exit()
    {
        SoundManager.PlaySFX(SoundManager.Load("select"));
        Application.Quit();
    }
    public void moveSound()
    {
        SoundManager.PlaySFX(SoundManager.Load("select"));
    }
    public void AttackSound()
    {
        SoundManager.PlaySFX(SoundManager.Load("select"));
    }
    public void MusicClick()
    {
        _isvolume = !_isvolume;
    }
    /// <summary>
    /// Keeps the game paused while the ad plays. The first accepted video, when CountTimeLife is 0,
    /// grants 2 lives and each later one grants 1.
    /// </summary>
    public void WatchVideoYes()
    {
        _isPause = true;
        SoundManager.PlaySFX(SoundManager.Load("select"));
        AdsManager.Instance.ShowUnityAds();
        if (_ManagePlayer.CountTimeLife == 0)
            StorageLocal.Instance.AddLifeToPlayer(2);
        else
            StorageLocal.Instance.AddLifeToPlayer(1);
        _ManagePlayer.CountTimeLife++;
        _ManagePlayer.ControlDieUpdate();
        _ManagePlayer.AdsPanel.SetActive(false);

    }
    /// <summary>
    /// Declining unpauses, hides the ad offer and resets the game.
    /// </summary>
    public void WatchVideoNo()
    {
        SoundManager.PlaySFX(SoundManager.Load("select"));
        _isPause = false;
        _ManagePlayer.AdsPanel.SetActive(false);
        _ManagePlayer.ResetGame();
    }
}

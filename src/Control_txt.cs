/*
 * Drives the game's HUD. Every frame it copies score, high score and speed for the current game
 * type from StorageLocal, refreshes the clock and, outside Tetris, shows one life icon per
 * remaining life. It also places the score canvas, life panels, reset button, update and ads
 * pop-ups and black side panels by screen aspect ratio, once in Start and again in every Update.
 * Control_ButtonGame pushes the sound label through SettxtVolume, and SetLifePlayerTetrisGame puts
 * a copy of a given object into the life panel instead of life icons.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Singleton;
using System;

public class Control_txt : MonoBehaviour
{
    public Text HighScore;
    public Text Score;
    public Text Speed;
    public Text txtAds;
    public GameObject PanelLife;
    public Text txtVolume;
    public Text lbltime;
    public RectTransform SystemControlScoreCanvas;
    public GameObject panelLife1;             
    public GameObject PanelLife2;             
    public RectTransform btnReset;            
    public GameObject BlackPanelLeft;        
    public GameObject BlackPanelRight;       
    public RectTransform UpdatePopUp;         
    public RectTransform Ads;                
    /// <summary>
    /// Width divided by height, so portrait screens give values below 1; it picks one of three
    /// layouts.
    /// </summary>
    float Ratio;

    /// <summary>
    /// Start sets the first layout, but Update repeats the ratio check every frame, so these values
    /// last only until the first frame. For the 0.73–0.77 band and the fallback, Update applies
    /// different life-panel and pop-up values than the ones here.
    /// </summary>
    void Start()
    {
        // Both score labels start blank and are filled by the first Update.
        Score.text = string.Empty;
        HighScore.text = string.Empty;

        // The 1.00 factor makes the division use doubles; with plain ints, 1080/1920 would give 0
        // instead of 0.5625.
        Ratio = (float)(Screen.width * 1.00 / Screen.height);
        // A 1080x1920 screen gives 0.5625 and lands in this 9:16 band, with the black side panels
        // hidden.
        if ((Ratio >= (0.55f)) && (Ratio <= (0.57f)))
        {
            
            SystemControlScoreCanvas.GetComponent<RectTransform>().localPosition = new Vector2(104, 97);
            panelLife1.GetComponent<RectTransform>().localPosition = new Vector3(111, 217, 90);              
            PanelLife2.GetComponent<RectTransform>().localPosition = new Vector3(111, 217, 90);              
            panelLife1.GetComponent<RectTransform>().sizeDelta = new Vector2(205, 30);
            PanelLife2.GetComponent<RectTransform>().sizeDelta = new Vector2(205, 30);
            panelLife1.GetComponent<RectTransform>().anchoredPosition = new Vector2(111, 217);
            PanelLife2.GetComponent<RectTransform>().anchoredPosition = new Vector2(111, 217);
            BlackPanelLeft.SetActive(false);
            BlackPanelRight.SetActive(false);
            btnReset.localPosition = new Vector3(387, 699);
            UpdatePopUp.localPosition = new Vector3(-2, 294, 0);                            
            UpdatePopUp.anchoredPosition = new Vector3(-2, 294, 0);                         
            UpdatePopUp.sizeDelta = new Vector2(-298, -747);                               
            Ads.localPosition = new Vector3(-8, 294, 0);                                   
            Ads.anchoredPosition = new Vector3(-8, 294, 0);                                 
            Ads.sizeDelta = new Vector2(-307, -746);
        }
        else if ((Ratio >= (0.73f)) && (Ratio <= (0.77f)))
        {
            // A 1536x2048 screen gives 0.75 and uses this 3:4 layout, the only one that shows the
            // black side panels and moves the reset button to x 457.
            SystemControlScoreCanvas.GetComponent<RectTransform>().localPosition = new Vector2(-37, 97);
            panelLife1.GetComponent<RectTransform>().localPosition = new Vector3(729, 217, 90);         
            PanelLife2.GetComponent<RectTransform>().localPosition = new Vector3(729, 217, 90);         
            panelLife1.GetComponent<RectTransform>().sizeDelta = new Vector2(-1031, 30);
            PanelLife2.GetComponent<RectTransform>().sizeDelta = new Vector2(-1031, 30);
            panelLife1.GetComponent<RectTransform>().anchoredPosition = new Vector2(729, 217);
            PanelLife2.GetComponent<RectTransform>().anchoredPosition = new Vector2(729, 217);
            
            btnReset.localPosition = new Vector3(457, 699);
            BlackPanelLeft.SetActive(true);
            BlackPanelRight.SetActive(true);
            UpdatePopUp.localPosition = new Vector3(-3, 294, 0);                            
            UpdatePopUp.anchoredPosition = new Vector3(-3, 294, 0);                         
            UpdatePopUp.sizeDelta = new Vector2(-597, -747);                               
            Ads.localPosition = new Vector3(-3, 294, 0);                                    
            Ads.anchoredPosition = new Vector3(-3, 294, 0);                                 
            Ads.sizeDelta = new Vector2(-596, -746);                                      
        }
        else
        {
            // Any other ratio falls through to here, for example 1080x2340, which gives about
            // 0.46.
            SystemControlScoreCanvas.GetComponent<RectTransform>().localPosition = new Vector2(104, 97);
            panelLife1.GetComponent<RectTransform>().localPosition = new Vector3(261, 217, 90);
            PanelLife2.GetComponent<RectTransform>().localPosition = new Vector3(261, 217, 90);
            panelLife1.GetComponent<RectTransform>().sizeDelta = new Vector2(-95, 30);
            PanelLife2.GetComponent<RectTransform>().sizeDelta = new Vector2(-95, 30);
            panelLife1.GetComponent<RectTransform>().anchoredPosition = new Vector2(261, 217);
            PanelLife2.GetComponent<RectTransform>().anchoredPosition = new Vector2(261, 217);
            btnReset.localPosition = new Vector3(387, 699);
            BlackPanelLeft.SetActive(false);
            BlackPanelRight.SetActive(false);
            UpdatePopUp.localPosition = new Vector3(-3, 294, 0);
            UpdatePopUp.anchoredPosition = new Vector3(-3, 294, 0);
            UpdatePopUp.sizeDelta = new Vector2(-597, -747);
            Ads.localPosition = new Vector3(-8, 294, 0);                                    
            Ads.anchoredPosition = new Vector3(-8, 294, 0);                                 
            Ads.sizeDelta = new Vector2(-307, -746);                                       
        }
        


    }

    /// <summary>
    /// Runs every frame, so the HUD follows changes in StorageLocal and in screen size without an
    /// explicit refresh call.
    /// </summary>
    void Update()
    {
        Score.text = StorageLocal.Instance.Score.ToString();
        // High score and speed are looked up for StorageLocal's current _type, so switching games
        // changes which values show.
        HighScore.text = StorageLocal.Instance.GetHighScoreByNameGame(StorageLocal.Instance._type).ToString();
        Speed.text = StorageLocal.Instance._GetSpeedByGame(StorageLocal.Instance._type).ToString();
        // Tetris skips the life icons, leaving PanelLife to the object placed by
        // SetLifePlayerTetrisGame.
        if (StorageLocal.Instance._type != StorageLocal.TypeGame.Tetris)
        {
            SetLifePlayer();
        }
        // The clock text uses the current culture's short time format.
        lbltime.text = DateTime.Now.ToShortTimeString();

        Ratio = (float)(Screen.width * 1.00 / Screen.height);
        // Uses the same three ratio bands as Start. Here the 3:4 band uses the life-panel values x
        // 261 and width delta -95, and the fallback reuses the 9:16 values.
        if ((Ratio >= (0.55f)) && (Ratio <= (0.57f)))
        {
            SystemControlScoreCanvas.GetComponent<RectTransform>().localPosition = new Vector2(104, 97);
            panelLife1.GetComponent<RectTransform>().localPosition = new Vector3(111, 217, 90);
            PanelLife2.GetComponent<RectTransform>().localPosition = new Vector3(111, 217, 90);
            panelLife1.GetComponent<RectTransform>().sizeDelta = new Vector2(205, 30);
            PanelLife2.GetComponent<RectTransform>().sizeDelta = new Vector2(205, 30);
            panelLife1.GetComponent<RectTransform>().anchoredPosition = new Vector2(111, 217);
            PanelLife2.GetComponent<RectTransform>().anchoredPosition = new Vector2(111, 217);
            btnReset.localPosition = new Vector3(387, 699);
            BlackPanelLeft.SetActive(false);
            BlackPanelRight.SetActive(false);
            UpdatePopUp.localPosition = new Vector3(-2, 294, 0);
            UpdatePopUp.anchoredPosition = new Vector3(-2, 294, 0);
            UpdatePopUp.sizeDelta = new Vector2(-298, -747);
            Ads.localPosition = new Vector3(-8, 294, 0);
            Ads.anchoredPosition = new Vector3(-8, 294, 0);
            Ads.sizeDelta = new Vector2(-307, -746);
        }
        else if ((Ratio >= (0.73f)) && (Ratio <= (0.77f)))
        {
            SystemControlScoreCanvas.GetComponent<RectTransform>().localPosition = new Vector2(-37, 97);
            panelLife1.GetComponent<RectTransform>().localPosition = new Vector3(261, 217, 90);
            PanelLife2.GetComponent<RectTransform>().localPosition = new Vector3(261, 217, 90);
            panelLife1.GetComponent<RectTransform>().sizeDelta = new Vector2(-95, 30);
            PanelLife2.GetComponent<RectTransform>().sizeDelta = new Vector2(-95, 30);
            panelLife1.GetComponent<RectTransform>().anchoredPosition = new Vector2(261, 217);
            PanelLife2.GetComponent<RectTransform>().anchoredPosition = new Vector2(261, 217);
            btnReset.localPosition = new Vector3(457, 699);
            BlackPanelLeft.SetActive(true);
            BlackPanelRight.SetActive(true);
            UpdatePopUp.localPosition = new Vector3(-3, 294, 0);
            UpdatePopUp.anchoredPosition = new Vector3(-3, 294, 0);
            UpdatePopUp.sizeDelta = new Vector2(-597, -747);
            Ads.localPosition = new Vector3(-3, 294, 0);
            Ads.anchoredPosition = new Vector3(-3, 294, 0);
            Ads.sizeDelta = new Vector2(-596, -746);
        }
        else
        {
            SystemControlScoreCanvas.GetComponent<RectTransform>().localPosition = new Vector2(104, 97);
            panelLife1.GetComponent<RectTransform>().localPosition = new Vector3(111, 217, 90);
            PanelLife2.GetComponent<RectTransform>().localPosition = new Vector3(111, 217, 90);
            panelLife1.GetComponent<RectTransform>().sizeDelta = new Vector2(205, 30);
            PanelLife2.GetComponent<RectTransform>().sizeDelta = new Vector2(205, 30);
            panelLife1.GetComponent<RectTransform>().anchoredPosition = new Vector2(111, 217);
            PanelLife2.GetComponent<RectTransform>().anchoredPosition = new Vector2(111, 217);
            btnReset.localPosition = new Vector3(387, 699);
            BlackPanelLeft.SetActive(false);
            BlackPanelRight.SetActive(false);
            UpdatePopUp.localPosition = new Vector3(-2, 294, 0);
            UpdatePopUp.anchoredPosition = new Vector3(-2, 294, 0);
            UpdatePopUp.sizeDelta = new Vector2(-298, -747);
            Ads.localPosition = new Vector3(-8, 294, 0);
            Ads.anchoredPosition = new Vector3(-8, 294, 0);
            Ads.sizeDelta = new Vector2(-307, -746);
        }
    }
    //Set Life For Player
    void SetLifePlayer()
    {

        // Hides every icon first, then shows children 0 to count-1; with 3 lives and 5 icons,
        // children 0, 1 and 2 stay on. A count of 0 or below leaves all icons hidden, and a count
        // above PanelLife's child count makes GetChild throw.
        int count = StorageLocal.Instance.getNumberLifeOfPlayer();
        for (int j = 0; j < PanelLife.transform.childCount; j++)
        {
            PanelLife.transform.GetChild(j).gameObject.SetActive(false);
        }
        for (int i = (count - 1); i >= 0; i--)
        {
            PanelLife.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all PanelLife children, then adds a new copy of Tetro, scaled by 30 and placed at (18,
    /// 15) locally. Copies from earlier calls are not destroyed; they stay as PanelLife children
    /// and are hidden by the first loop on the next call.
    /// </summary>
    public void SetLifePlayerTetrisGame(GameObject Tetro)
    {
        for (int j = 0; j < PanelLife.transform.childCount; j++)
        {
            PanelLife.transform.GetChild(j).gameObject.SetActive(false);
        }
        GameObject game = Instantiate(Tetro);
        // Assigning parent keeps the world transform, so the local scale and position must be set
        // after this line or they would be altered.
        game.transform.parent = PanelLife.transform;
        game.transform.localScale = new Vector3(30, 30, 0);
        game.transform.localPosition = new Vector3(18, 15, 0);
        // Each child's first SpriteRenderer, which may be on the child itself, gets the Sprite
        // sorting layer and order 5, whatever its prefab had.
        for (int i = 0; i < game.transform.childCount; i++)
        {
            game.transform.GetChild(i).GetComponentInChildren<SpriteRenderer>().sortingLayerID = SortingLayer.NameToID("Sprite");
            game.transform.GetChild(i).GetComponentInChildren<SpriteRenderer>().sortingOrder = 5;
        }

    }
    /// <summary>
    /// Receives the Sound:ON or Sound:OFF text from Control_ButtonGame every frame.
    /// </summary>
    public void SettxtVolume(string s)
    {
        txtVolume.text = string.Empty;
        txtVolume.text = s;
    }
}

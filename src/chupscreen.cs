/*
 * Saves a numbered screenshot to folder at intervals. captureFramerate fixes deltaTime at
 * 1/frameRate, so with the defaults a shot lands every six frames.
 */
using UnityEngine;

public class chupscreen : MonoBehaviour {

	
	public string folder = "ScreenshotFolder";
	public int frameRate = 1;
	public float timechup = 5f;
	public float countimechup = 0f;



	void Start () {
		Time.captureFramerate = frameRate;
		System.IO.Directory.CreateDirectory(folder);
	}
	void Update () {
		if (countimechup > timechup) {
			string name = string.Format("{0}/{1:D04} shot.png", folder, Time.frameCount );
			Application.CaptureScreenshot(name);
			countimechup = 0f;
		}
		 countimechup += Time.deltaTime;
		}
	}

/*
 * Handles hits on an enemy tank. A player Bullet plays the score sound, adds 10 to Score for the
 * Tank game and deactivates both the tank and the bullet. An enemy bullet that touches it is
 * deactivated and the tank is left as it is.
 */
using UnityEngine;
using Assets.Scripts.Singleton;
public class HealthEnemy : MonoBehaviour {

    private GridMove _Grid;
    // Use this for initialization
    void Start () {
        _Grid = GetComponent<GridMove>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {            
            SoundManager.PlaySFX(SoundManager.Load("score"));
            // Score is raised first, so SetHighScoreByNameGame receives the total that includes
            // this hit.
            Singleton<StorageLocal>.Instance.Score += 10;
            Singleton<StorageLocal>.Instance.SetHighScoreByNameGame(Singleton<StorageLocal>.Instance.Score, StorageLocal.TypeGame.Tank);
            this.gameObject.SetActive(false);
            other.gameObject.SetActive(false);            
        }
        if (other.gameObject.CompareTag("BulletEnemy"))
        {            
            other.gameObject.SetActive(false);            
        }
    }
}

/*
 * Deactivates any object tagged BulletEnemy or Enemy that enters this trigger.
 */
using UnityEngine;

public class CYVIDOR_ff_DisableENEMY_BulletE : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag ("BulletEnemy")) {
			other.gameObject.SetActive (false);
		} else if(other.gameObject.CompareTag("Enemy"))
		{
			other.gameObject.SetActive (false);
		}
	}
}

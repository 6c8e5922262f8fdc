/*
 * Plays the die sound each time this object is enabled.
 */
using UnityEngine;

public class SoundEffectDeathScript : MonoBehaviour {

	void OnEnable () {
		SoundManager.PlaySFX(SoundManager.Load("die"));
	}
}

/*
 * Plays one-shot sounds. Start finds or creates a "Sound" object; SoundPlayOnce returns at once
 * when Share.get().save.seFlg is false, and otherwise spawns a child object with an AudioSource
 * and destroys it once the clip's length has passed.
 */
using UnityEngine;

public class SoundAnimationControl : MonoBehaviour {
	private GameObject SoundObject;

	private void Start () {
		SoundObject = GameObject.Find ("Sound");
		if (SoundObject == null) {
			SoundObject = new GameObject("Sound");
		}
	}
		
	public void SoundPlayOnce(AudioClip SoundName){
		if (!Share.get ().save.seFlg) {
			return;
		}
		if (SoundName != null) {
			GameObject tempObj = new GameObject (SoundName.name);
			AudioSource SoundPlay = tempObj.gameObject.AddComponent<AudioSource>();
			SoundPlay.clip = SoundName;
			SoundPlay.Play();
			// Needs SoundObject, so this must run after Start has set it.
			tempObj.transform.parent = SoundObject.transform;
			Object.Destroy(tempObj, SoundName.length);
		}
	}
}

using UnityEngine;

public class KeySoundAct : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each key note is its own instance, so the object removes itself once its clip ends.
		if(!audio.isPlaying){
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioClip[] muuusics;

	/// <summary>
	/// Previews a track for 5 seconds while the background music is paused. A second call within 5
	/// seconds schedules a second StopMusic.
	/// </summary>
	public void PlayMusic(int id){
		Music.instance.Pause ();
		GetComponent<AudioSource> ().clip = muuusics [id];
		GetComponent<AudioSource> ().Play ();
		Invoke ("StopMusic", 5);
	}

	public void StopMusic(){
		Music.instance.Continue ();
		GetComponent<AudioSource> ().Stop ();

	}
}

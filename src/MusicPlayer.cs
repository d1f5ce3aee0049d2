using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioClip[] muuusics;

	/// <summary>
	/// Previews a track for 5 seconds while the background music is paused.
	/// </summary>
	public void PlayMusic(int id){
		Music.instance.Pause ();
		GetComponent<AudioSource> ().clip = muuusics [id];
		GetComponent<AudioSource> ().Play ();
		CancelInvoke ("StopMusic");
		Invoke ("StopMusic", 5);
	}

	public void StopMusic(){
		Music.instance.Continue ();
		GetComponent<AudioSource> ().Stop ();

	}
}

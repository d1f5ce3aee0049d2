/*
 * Keeps one background music source alive across scene loads. Muting switches the volume between 0
 * and 1 and swaps the icon on the object named "Music": musics[0] when muted, musics[1] when
 * playing. ChangeSprite only syncs the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour {
	public Sprite[] musics;
	public AudioClip[] different_music;
	AudioSource attached;

	void Start(){
		attached = GetComponent<AudioSource> ();
		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// Any volume above 0 counts as on, so a volume of 0.3 is muted, and unmuting sets it back to
	/// 1.
	/// </summary>
	public void ShutMusic(){
		if (attached.volume > 0) {
			GameObject.Find("Music").GetComponent<Image>().sprite = musics[0];
			attached.volume = 0;
		}
		else{
			GameObject.Find("Music").GetComponent<Image>().sprite = musics[1];
			attached.volume = 1;
		}
	}

	public void Pause(){
		attached.Pause ();
	}

	public void Continue(){
		attached.Play ();
	}

	public void ChangeSprite(){
		if (attached.volume > 0) {
			GameObject.Find("Music").GetComponent<Image>().sprite = musics[1];
		}
		else{
			GameObject.Find("Music").GetComponent<Image>().sprite = musics[0];
		}
	}

	/// <summary>
	/// id must be a valid index into different_music.
	/// </summary>
	public void ChangeMusic(int id){
		attached.clip = different_music[id];
		attached.Play ();
	}

	
	private static Music _instance;
	
	public static Music instance
	{
		get
		{
			// Found in the scene on first use and then cached.
			if (_instance == null) _instance = FindObjectOfType<Music>();
			return _instance;
		}
	}
}

/*
 * Plays one-shot sound effects from clips loaded by name from Resources/Sound. It also keeps a
 * persistent volume toggle that shows sounds[1] when on and sounds[0] when muted on the object
 * named "Sound". Play copies the whole object, so each copy carries the current clip and volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sounds : MonoBehaviour {
	AudioSource attached;
	public Sprite[] sounds;

	private static Sounds _instance;

	void Start(){
		attached = GetComponent<AudioSource> ();
		DontDestroyOnLoad (gameObject);
	}

	public void Play(string name_s){
		// A name with no matching clip leaves the clip null, and the length lookup below then
		// throws.
		attached.clip = Resources.Load ("Sound/" + name_s, typeof(AudioClip)) as AudioClip;

		// The copy plays independently, so sounds can overlap without cutting each other off.
		GameObject pref_twin = Instantiate (gameObject);
		pref_twin.GetComponent<AudioSource> ().Play ();
		
		// Each copy is destroyed once its clip length has passed.
		Destroy (pref_twin, attached.clip.length);
		
	}

	public void ChangeSprite(){
		if (attached.volume > 0) {
			GameObject.Find("Sound").GetComponent<Image>().sprite = sounds[1];
		}
		else{
			GameObject.Find("Sound").GetComponent<Image>().sprite = sounds[0];
		}
	}

	public void ShutSound(){
		if (attached.volume > 0) {
			GameObject.Find("Sound").GetComponent<Image>().sprite = sounds[0];
			attached.volume = 0;
		}
		else{
			GameObject.Find("Sound").GetComponent<Image>().sprite = sounds[1];
			attached.volume = 1;
		}
	}




	

	public static Sounds instance
	{
		get
		{
			// Found in the scene on first use and then cached. Copies made by Play never replace
			// it.
			if (_instance == null) _instance = FindObjectOfType<Sounds>();
			return _instance;
		}
	}
}

/*
 * Runs the settings screen. It shows the stored input type's icon, toggles between touch (0) and
 * tilt (1), and passes the music and sound toggles to their singletons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
	public Image music;
	public Image sound;
	public Image input;

	public Sprite[] inputs;

	void Start(){
		if(Profile.instance.getTypeInput() == 0){
			input.sprite = inputs[0];
		}else{
			input.sprite = inputs[1];
		}
		Music.instance.ChangeSprite ();
		Sounds.instance.ChangeSprite ();
	}

	public void ChangeInput(){
		if(Profile.instance.getTypeInput() == 0){
			Profile.instance.setTypeInput(1);
			input.sprite = inputs[1];
			// The value passed for "Game Mode" is "1" after switching to type 1 and "2" after
			// switching to type 0.
			LANRIDORFlurry2.Instance.pSetEventKeyVal("Game Mode","1");
		}else{
			Profile.instance.setTypeInput(0);
			input.sprite = inputs[0];
			LANRIDORFlurry2.Instance.pSetEventKeyVal("Game Mode","2");
		}
	}

	public void ShutMusic(){
		Music.instance.ShutMusic ();
	}

	public void ShutSound(){
		Sounds.instance.ShutSound ();
	}
}

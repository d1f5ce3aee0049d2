/*
 * Sets this object's sprite to the themes entry of the active theme, which is the last of six
 * Profile themes with value 2. It uses a UI Image when gui is set and a SpriteRenderer otherwise.
 */
using UnityEngine;

public class Interface : MonoBehaviour {
	public Sprite[] themes;
	static Interface _instance;
	public static Interface instance 
	{
		
		get{
			if (_instance == null)
			{
				
				_instance = GameObject.FindObjectOfType<Interface>();
				
			}
			return _instance;
		}
	}
	public bool gui;
	int ourtheme;
	void Start () {
	
	}
	public void ChangeInterface(){
		for(int i = 0 ; i< 6; i++)
		{
			if(Profile.instance.getTheme(i)==2) // Смена на актив тему
			{
				ourtheme = i;
			}
		}
		if(gui){GetComponent<UnityEngine.UI.Image>().sprite = themes[ourtheme];}	// Сменить ImageG:UI
		else GetComponent<SpriteRenderer>().sprite = themes[ourtheme];				// Сменить SpriteRenderer
	}
}

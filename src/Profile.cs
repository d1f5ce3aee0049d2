/*
 * Stores every persistent setting and count in PlayerPrefs through one lazily created instance.
 * Each getter first writes a default if its key is missing, then reads the value back. Each setter
 * and each default write saves at once. Per-item keys append the id: skins, themes and music
 * tracks use state 0 for not owned, 1 for owned and 2 for chosen, as Shop sets them.
 */
using UnityEngine;

public class Profile {

	/// <summary>
	/// A first call creates the key with 0 and saves it, so later HasKey checks succeed.
	/// </summary>
	public int getFailures(){
		if (!PlayerPrefs.HasKey ("fail")) {
			PlayerPrefs.SetInt("fail",0);
			save();
		}
		return PlayerPrefs.GetInt("fail");
	}
	
	public void setFailures(int value){
		PlayerPrefs.SetInt("fail", value);
		save();
	}


	public int getBuys(){
		if (!PlayerPrefs.HasKey ("buys")) {
			PlayerPrefs.SetInt("buys",0);
			save();
		}
		return PlayerPrefs.GetInt("buys");
	}
	
	public void setBuys(int value){
		PlayerPrefs.SetInt("buys", value);
		save();
	}


	public void setTypeInput(int value){
		PlayerPrefs.SetInt("type", value);
		save();
	}
	
	public int getTypeInput(){
		if (!PlayerPrefs.HasKey ("type")) {
			PlayerPrefs.SetInt("type",0);
			save();
		}
		return PlayerPrefs.GetInt("type");
	}

	/// <summary>
	/// Skin keys share the "type" prefix with the input setting, so id 3 uses "type3", a separate
	/// key from "type".
	/// </summary>
	public void setSkin(int id, int value){
		PlayerPrefs.SetInt("type" + id, value);
		save();
	}

	public int getSkin(int id){
		if (!PlayerPrefs.HasKey ("type" + id)) {
			PlayerPrefs.SetInt("type" + id,0);
			save();
		}
		return PlayerPrefs.GetInt("type" + id);
	}

	public void setThemes(int id, int value){
		PlayerPrefs.SetInt("theme" + id, value);
		save();
	}




	public int getTheme(int id){
		if (!PlayerPrefs.HasKey ("theme" + id)) {
			PlayerPrefs.SetInt("theme" + id,0);
			save();
		}
		return PlayerPrefs.GetInt("theme" + id);
	}

	public void setMusics( int id, int value){
		PlayerPrefs.SetInt("music_t" + id, value);
		save();
	}



	public int getMusics(int id){
		if (!PlayerPrefs.HasKey ("music_t" + id)) {
			PlayerPrefs.SetInt("music_t" + id,0);
			save();
		}
		return PlayerPrefs.GetInt("music_t" + id);
	}


	public void setVolume(float value){
		PlayerPrefs.SetFloat("volume", value);
		save();
	}
	
	/// <summary>
	/// The volume, music and sound levels default to 1, unlike the integer keys, which default to
	/// 0.
	/// </summary>
	public float getVolume(){
		if (!PlayerPrefs.HasKey ("volume")) {
			PlayerPrefs.SetFloat("volume",1f);
			save();
		}
		return PlayerPrefs.GetFloat("volume");
	}

	public void setMusic(float value){
		PlayerPrefs.SetFloat("music", value);
		save();
	}
	
	public float getMusic(){
		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetFloat("music",1f);
			save();
		}
		return PlayerPrefs.GetFloat("music");
	}

	public void setSounds(float value){
		PlayerPrefs.SetFloat("sounds", value);
		save();
	}
	
	public float getSounds(){
		if (!PlayerPrefs.HasKey ("sounds")) {
			PlayerPrefs.SetFloat("sounds", 1f);
			save();
		}
		return PlayerPrefs.GetFloat("sounds");
	}




	public int getScore(){
		if (!PlayerPrefs.HasKey ("score")) {
			PlayerPrefs.SetInt("score", 0);
			save();
		}
		return PlayerPrefs.GetInt("score");
	}

	public void setScore(int value){
		PlayerPrefs.SetInt("score", value);
		save();
	}

	public int getMoney(){
		if (!PlayerPrefs.HasKey ("money")) {
			PlayerPrefs.SetInt("money", 0);
			save();
		}
		return PlayerPrefs.GetInt("money");
	}
	
	public void setMoney(int value){
		PlayerPrefs.SetInt("money", value);
		save();
	}

	public int getHeart(){
		if (!PlayerPrefs.HasKey ("heart")) {
			PlayerPrefs.SetInt("heart", 0);
			save();
		}
		return PlayerPrefs.GetInt("heart");
	}
	
	public void setHeart(int value){
		PlayerPrefs.SetInt("heart", value);
		save();
	}



	public int getFirstStart(){
		if (!PlayerPrefs.HasKey ("start")) {
			PlayerPrefs.SetInt("start", 0);
			save();
		}
		return PlayerPrefs.GetInt("start");
	}
	
	public void setFirstStart(int value){
		PlayerPrefs.SetInt("start", value);
		save();
	}

	public void SetTimeForBonus(float value){
		PlayerPrefs.SetFloat("timeforbonus", value);
		save();
	}
	
	public float getTimeForBonus(){
		if (!PlayerPrefs.HasKey ("timeforbonus")) {
			PlayerPrefs.SetFloat("timeforbonus", 0);
			save();
		}
		return PlayerPrefs.GetFloat("timeforbonus");
	}

	public void SetSavedTime_h(float value){
		PlayerPrefs.SetFloat("savetime_h", value);
		save();
	}
	
	public float getSavedTime_h(){
		if (!PlayerPrefs.HasKey ("savetime_h")) {
			PlayerPrefs.SetFloat("savetime_h", 0);
			save();
		}
		return PlayerPrefs.GetFloat("savetime_h");
	}

	public void SetSavedTime_m(float value){
		PlayerPrefs.SetFloat("savetime_m", value);
		save();
	}
	
	public float getSavedTime_m(){
		if (!PlayerPrefs.HasKey ("savetime_m")) {
			PlayerPrefs.SetFloat("savetime_m", 0);
			save();
		}
		return PlayerPrefs.GetFloat("savetime_m");
	}

	/// <summary>
	/// Every setter and default write calls this, so each change is saved right away.
	/// </summary>
	public void save(){
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// A plain class rather than a component, so it exists apart from any scene.
	/// </summary>
	static Profile _instance = null; 
	
	public static Profile instance
	{
		get{
			if (_instance == null) _instance = new Profile();
			return _instance;
		}
	}
}

/*
 * Runs the shop's character, music and theme tabs over item states kept in Profile: 0 not owned, 1
 * owned, 2 chosen. Selecting an item stores its kind and id, moves highlight frame [1] onto it,
 * and rebinds buy_choose to Buy or SupaChoose. SupaChoose makes the item the only chosen one in
 * its group and moves frame [0] there. Tab and button sprites are picked by the chosen theme's
 * index. The groups hold 32 characters, 6 themes and 6 music tracks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {
	public GameObject Characters;
	public GameObject Musics;
	public GameObject Themes;

	public GameObject table;
	public GameObject oplya;
	public Sprite[] Active;
	public Sprite[] UnActive;

	public Image themeButt;
	public Image charButt;
	public Image musButt;

	public GameObject[] themes;
	public GameObject[] music;
	public GameObject[] chars;

	public GameObject[] themes_field;
	public GameObject[] music_fields;
	public GameObject[] character_fields;

	public Text cost;

	public Button buy_choose;

	/// <summary>
	/// Together with whatbuy, this records the last selected item; Buy and SupaChoose act on it.
	/// </summary>
	int idforbuy;
	string whatbuy;


	void Start(){
		ChooseShops ("Char");
		changeskinsprite ();
		changethemesprite ();
		changemusicsprite ();



	}

	void changethemesprite(){
		foreach (Interface item in Themes.GetComponentsInChildren<Interface> ()) {
			item.ChangeInterface();
		}
	}

	void changeskinsprite(){
		foreach (Interface item in Characters.GetComponentsInChildren<Interface> ()) {
			item.ChangeInterface();
		}
	}

	void changemusicsprite(){
		foreach (Interface item in Musics.GetComponentsInChildren<Interface> ()) {
			item.ChangeInterface();
		}
	}

	/// <summary>
	/// Returns the highest theme index in state 2, or 0 when none is chosen. It indexes Active,
	/// UnActive and Menu.instance.activ_shop, so each of these needs six entries.
	/// </summary>
	int theme(){
		int result = 0;
		for (int i = 0; i < 6; i++) {
			if(Profile.instance.getTheme(i) == 2){
				result = i;
			}		
		}
		return result;
	}

	/// <summary>
	/// Hides the other panels, gives the tab buttons sprites for the current theme and moves frame
	/// [0] onto the selected item. An unknown string does nothing.
	/// </summary>
	public void ChooseShops(string whichone){
		//окно магазина, при переключении отключаем лишние, потом новую ткнуть с кнопки
		switch (whichone) {
		case "Char":
			Characters.SetActive(true);
			Musics.SetActive(false);
			Themes.SetActive(false);
			charButt.sprite = Active[theme()];
			musButt.sprite = UnActive[theme()];
			themeButt.sprite = UnActive[theme()];
			character_fields[0].transform.position = chars[CheckChar()].transform.position;
			ChooseScin(CheckChar());
			break;
		case "Theme":
			Characters.SetActive(false);
			Musics.SetActive(false);
			Themes.SetActive(true);
			charButt.sprite = UnActive[theme()];
			musButt.sprite = UnActive[theme()];
			themeButt.sprite = Active[theme()];
			themes_field[0].transform.position = themes[CheckTheme()].transform.position;
			ChooseTheme(CheckTheme());
			break;
		case "Music":
			Characters.SetActive(false);
			Musics.SetActive(true);
			Themes.SetActive(false);
			charButt.sprite = UnActive[theme()];
			musButt.sprite = Active[theme()];
			themeButt.sprite = UnActive[theme()];
			music_fields[0].transform.position = music[CheckMusic()].transform.position;
			ChooseMusc(CheckMusic());
			break;
		}

	}

	/// <summary>
	/// Unlike theme(), this returns the first chosen index, so the two differ only if several
	/// themes are chosen.
	/// </summary>
	int CheckTheme(){
		int result = 0;
		for (int i = 0; i < 6; i++) {
			if(Profile.instance.getTheme(i) == 2){
				result = i;
				return result;
			}		
		}
		return result;
	}

	int CheckMusic(){
		int result = 0;
		for (int i = 0; i < 6; i++) {
			if(Profile.instance.getMusics(i) == 2){
				result = i;
				return result;
			}		
		}
		return result;
	}

	int CheckChar(){
		int result = 0;
		for (int i = 0; i < 32; i++) {
			if(Profile.instance.getSkin(i) == 2){
				result = i;
				return result;
			}		
		}
		return result;
	}

	/// <summary>
	/// Turns every other chosen skin back to owned, so after SupaChoose only id stays in state 2.
	/// </summary>
	void ReChooseSkin(int id){
		for (int i = 0; i < 32; i++) {
			if(Profile.instance.getSkin(i) == 2 && i != id){
				Profile.instance.setSkin(i,1);
			}		
		}
	}

	void ReChooseMus(int id){
		for (int i = 0; i < 6; i++) {
			if(Profile.instance.getMusics(i) == 2 && i != id){
				Profile.instance.setMusics(i,1);
			}		
		}
	}

	void ReChooseTheme(int id){
		for (int i = 0; i < 6; i++) {
			if(Profile.instance.getTheme(i) == 2 && i != id){
				Profile.instance.setThemes(i,1);
			}		
		}
	}

	public void ChooseTheme(int id){
		whatbuy = "Theme";
		idforbuy = id;
		// The three checks are independent: a state outside 0–2 leaves the label, price table and
		// button listeners as they were.
		if (Profile.instance.getTheme (id) == 2) {
			//chosen
			table.SetActive (false);
			oplya.SetActive (true);
			oplya.GetComponent<Text>().text = "CHOSEN";
			// In the chosen state the button has no listener, so pressing it does nothing.
			buy_choose.onClick.RemoveAllListeners ();
		}
		if (Profile.instance.getTheme (id) == 1) {
			//choose
			table.SetActive (false);
			oplya.SetActive (true);
			oplya.GetComponent<Text>().text = "CHOOSE";
			buy_choose.onClick.RemoveAllListeners ();
			buy_choose.onClick.AddListener(() => SupaChoose());
		}
		if (Profile.instance.getTheme (id) == 0) {
			//buy
			table.SetActive (true);
			oplya.SetActive (false);
			buy_choose.onClick.RemoveAllListeners ();
			buy_choose.onClick.AddListener(() => Buy());
		}
		// Theme prices are fixed at 50 and music prices at 100. Buy reads the price back from this
		// text.
		cost.text = "50";
		themes_field [1].SetActive (true);
		themes_field [1].transform.position = themes [id].transform.position;

	}

	public void ChooseMusc(int id){
		whatbuy = "Music";
		idforbuy = id;
		if (Profile.instance.getMusics (id) == 2) {
			//chosen
			table.SetActive (false);
			oplya.SetActive (true);
			oplya.GetComponent<Text>().text = "CHOSEN";
			buy_choose.onClick.RemoveAllListeners ();
		}
		if (Profile.instance.getMusics (id) == 1) {
			//choose
			table.SetActive (false);
			oplya.SetActive (true);
			oplya.GetComponent<Text>().text = "CHOOSE";
			buy_choose.onClick.RemoveAllListeners ();
			buy_choose.onClick.AddListener(() => SupaChoose());
		}
		if (Profile.instance.getMusics (id) == 0) {
			//buy
			table.SetActive (true);
			oplya.SetActive (false);
			buy_choose.onClick.RemoveAllListeners ();
			buy_choose.onClick.AddListener(() => Buy());
		}
		cost.text = "100";
		music_fields [1].SetActive (true);
		music_fields [1].transform.position = music [id].transform.position;
	}

	public void ChooseScin(int id){
		whatbuy = "Scin";
		idforbuy = id;
		if (Profile.instance.getSkin (id) == 2) {
			//chosen
			table.SetActive (false);
			oplya.SetActive (true);
			oplya.GetComponent<Text>().text = "CHOSEN";
			buy_choose.onClick.RemoveAllListeners ();
		}
		if (Profile.instance.getSkin (id) == 1) {
			//choose
			table.SetActive (false);
			oplya.SetActive (true);
			oplya.GetComponent<Text>().text = "CHOOSE";
			buy_choose.onClick.RemoveAllListeners ();
			buy_choose.onClick.AddListener(() => SupaChoose());
		}
		if (Profile.instance.getSkin (id) == 0) {
			//buy
			table.SetActive (true);
			oplya.SetActive (false);
			buy_choose.onClick.RemoveAllListeners ();
			buy_choose.onClick.AddListener(() => Buy());
		}
		// A character's price is the name of its chars object, so that name must parse as an
		// integer in Buy.
		cost.text = chars [id].name;
		character_fields [1].SetActive (true);
		character_fields [1].transform.position = chars [id].transform.position;
	}

	/// <summary>
	/// Each branch sets state 2 and demotes the others, then calls the Choose method again so the
	/// button shows CHOSEN. It then moves frame [0] onto the new choice and hides frame [1].
	/// </summary>
	public void SupaChoose(){
		switch (whatbuy) {
		case "Scin":
			Profile.instance.setSkin(idforbuy,2);
			ReChooseSkin(idforbuy);
			ChooseScin(idforbuy);
			character_fields [0].transform.position = chars [CheckChar()].transform.position;
			character_fields [1].SetActive (false);
			break;
		case "Music":
			Profile.instance.setMusics(idforbuy,2);
			ReChooseMus(idforbuy);
			ChooseMusc(idforbuy);
			// The track starts playing at once through the persistent Music source.
			Music.instance.ChangeMusic(idforbuy);
			music_fields [0].transform.position = music [CheckMusic()].transform.position;
			music_fields [1].SetActive (false);
			break;
		case "Theme":
			Profile.instance.setThemes(idforbuy,2);
			ReChooseTheme(idforbuy);
			ChooseTheme(idforbuy);
			// Choosing a theme re-skins the menu, the shop button, the character and music panels
			// and the tab buttons, because theme() now returns the new index.
			Menu.instance.ChangeInterfaces();
			Menu.instance.shops.sprite = Menu.instance.activ_shop[theme()];
			changeskinsprite ();
			changemusicsprite ();
			ChooseShops ("Theme");
			themes_field [1].SetActive (false);
			themes_field [0].transform.position = themes [CheckTheme()].transform.position;

			break;
		}
	}

	public void Buy(){
		// The price comes from the price label, so a non-numeric text makes int.Parse throw before
		// any money changes.
		int price = int.Parse (cost.text);
		if (Profile.instance.getMoney () >= price) {
			// Money is checked and then deducted, so 120 coins buying a theme at 50 leaves 70. The
			// item becomes owned (1), not chosen.
			Profile.instance.setMoney(Profile.instance.getMoney() - price);
			Menu.instance.Coin.text = Profile.instance.getMoney().ToString();
			switch (whatbuy) {
			case "Scin":
				Profile.instance.setSkin(idforbuy,1);
				ChooseScin(idforbuy);
				// The id is passed one-based, so id 0 is sent as "1".
				LANRIDORFlurry2.Instance.pSetEventKeyVal("Character",(idforbuy + 1).ToString());
				break;
			case "Music":
				Profile.instance.setMusics(idforbuy,1);
				ChooseMusc(idforbuy);
				LANRIDORFlurry2.Instance.pSetEventKeyVal("Music",(idforbuy + 1).ToString());
				break;
			case "Theme":
				Profile.instance.setThemes(idforbuy,1);
				ChooseTheme(idforbuy);
				LANRIDORFlurry2.Instance.pSetEventKeyVal("Theme",(idforbuy + 1).ToString());
				break;
			}
		} else {
			// With too little money, ShowADVS runs only on a local-area connection; otherwise
			// nothing happens.
			if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
				Menu.instance.ShowADVS();
			}
		}
	}

	public void FinalyBuy(){

	}
}

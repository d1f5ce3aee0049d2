using UnityEngine;

/// <summary>
/// The gift countdown, on Menu's timaaa prefab. It is kept across scene loads and counts the time
/// for bonus down to 0, saving the clock's hour and minute so the time passed while the game is
/// closed comes off at the next start.
/// </summary>
public class Timer : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad (gameObject);
		System.DateTime now = System.DateTime.Now;
		float minutes = (now.Hour - Profile.instance.getSavedTime_h()) * 60 + now.Minute - Profile.instance.getSavedTime_m();
		if (minutes < 0) minutes += 24 * 60; // Полночь прошла
		float left = Profile.instance.getTimeForBonus() - minutes * 60;
		Profile.instance.SetTimeForBonus(left > 0 ? left : 0);
	}

	void Update () {
		float left = Profile.instance.getTimeForBonus();
		if (left > 0) {
			left -= Time.deltaTime;
			if (left < 0) left = 0;
			Profile.instance.SetTimeForBonus(left);
			Profile.instance.SetSavedTime_h(System.DateTime.Now.Hour);
			Profile.instance.SetSavedTime_m(System.DateTime.Now.Minute);
		}
		if (Menu.instance != null) {
			int seconds = (int)System.Math.Ceiling(left);
			Menu.instance.time.text = Menu.instance.time_2.text = string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
		}
	}
}

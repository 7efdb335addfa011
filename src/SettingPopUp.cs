/*
 * Shows and toggles three saved on/off settings (sound, music and vibration), each stored as a
 * PlayerPrefs int, and keeps each button's sprite matched to the saved value. Start plays the
 * pop-up sound, then reads each key and swaps the button image; for music and sound it also pushes
 * the state into the SoundManager singleton. Each press handler flips its stored value between 0
 * and 1, updates the sprite and, for music and sound, calls SoundManager. Vibration only changes
 * the stored value and the sprite here. OnCrossPress closes the pop-up through MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopUp : BaseMenu 
{
	public GameObject buttonSound;
	public Sprite soundOn;
	public Sprite soundOff;

	public GameObject buttonMusic;
	public Sprite musicOn;
	public Sprite musicOff;

	public GameObject buttonVibration;
	public Sprite vibrationOn;
	public Sprite vibrationOff;

	void Start () 
	{
		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.popUp);
		// Any value other than 1 shows the off sprite, including the 0 that GetInt returns for a
		// key that was never set.
		if (PlayerPrefs.GetInt ("vibration") == 1) 
		{
			buttonVibration.GetComponent<Image> ().sprite = vibrationOn;
			// SetNativeSize resizes the Image to the new sprite's pixel size, so on and off
			// sprites of different sizes are not stretched.
			buttonVibration.GetComponent<Image> ().SetNativeSize ();
		} 
		else 
		{
			buttonVibration.GetComponent<Image> ().sprite = vibrationOff;
			buttonVibration.GetComponent<Image> ().SetNativeSize ();
		}


		if (PlayerPrefs.GetInt ("music") == 1) 
		{
			buttonMusic.GetComponent<Image> ().sprite = musicOn;
			buttonMusic.GetComponent<Image> ().SetNativeSize ();
			// Start applies the stored state to SoundManager as well as to the icon, so opening
			// the pop-up brings the audio in line with the saved setting.
			Singleton<SoundManager>.Instance.MusicOn ();
		} 
		else 
		{
			buttonMusic.GetComponent<Image>().sprite = musicOff;
			buttonMusic.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.MusicOff ();
		}
				
		if (PlayerPrefs.GetInt ("sound") == 1) 
		{
			buttonSound.GetComponent<Image>().sprite = soundOn;
			buttonSound.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.SoundOn ();
		} 
		else 
		{
			buttonSound.GetComponent<Image>().sprite = soundOff;
			buttonSound.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.SoundOff ();
		}
	}
	
	void Update () 
	{
		 
	}

	public void OnCrossPress()
	{
		Singleton<MenuManager>.Instance.PopMenu();
	}

	public void OnMusicPress()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.buttonNext);
		// Only 0 and 1 are handled: a stored value of anything else matches neither branch, and
		// the press only plays the click.
		if (PlayerPrefs.GetInt ("music") == 0) 
		{
			PlayerPrefs.SetInt ("music", 1);
			buttonMusic.GetComponent<Image>().sprite = musicOn;
			buttonMusic.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.MusicOn ();
		} 
		else if (PlayerPrefs.GetInt ("music") == 1) 
		{
			PlayerPrefs.SetInt ("music", 0);
			buttonMusic.GetComponent<Image>().sprite = musicOff;
			buttonMusic.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.MusicOff ();
		}
	}

	public void OnSoundPress()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.buttonNext);
		if (PlayerPrefs.GetInt ("sound") == 0) 
		{
			PlayerPrefs.SetInt ("sound", 1);
			buttonSound.GetComponent<Image>().sprite = soundOn;
			buttonSound.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.SoundOn ();
		} 
		else if (PlayerPrefs.GetInt ("sound") == 1) 
		{
			PlayerPrefs.SetInt ("sound", 0);
			buttonSound.GetComponent<Image>().sprite = soundOff;
			buttonSound.GetComponent<Image>().SetNativeSize();
			Singleton<SoundManager>.Instance.SoundOff ();
		}
	}

	public void OnVibrationPress()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.buttonNext);
		// This is the same toggle as for music and sound, but no SoundManager call follows, so
		// only the saved value and the sprite change.
		if (PlayerPrefs.GetInt ("vibration") == 0) 
		{
			PlayerPrefs.SetInt ("vibration", 1);
			buttonVibration.GetComponent<Image> ().sprite = vibrationOn;
			buttonVibration.GetComponent<Image> ().SetNativeSize ();
		} 
		else if (PlayerPrefs.GetInt ("vibration") == 1) 
		{
			PlayerPrefs.SetInt ("vibration", 0);
			buttonVibration.GetComponent<Image> ().sprite = vibrationOff;
			buttonVibration.GetComponent<Image> ().SetNativeSize ();
		}
	}
}

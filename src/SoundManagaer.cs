/*
 * Keeps one sound manager alive across scenes; a second instance destroys its own object. The
 * musicOn preference stores 0 for sound on and 1 for off; soundOnOff flips it and isSoundOn
 * together, and toggleSoundButton pushes that state to the mute icon and to every source.
 */
using UnityEngine;

public class SoundManagaer : MonoBehaviour {
	
	public static SoundManagaer _obj;
	public GameObject soundHandler;
	/// <summary>
	/// Fixed slots: 0 intro music, 2 ball hit, 3 and 4 bowled, 5 six, 6 milestone, 7 crowd, so at
	/// least eight sources are needed.
	/// </summary>
	public AudioSource[] gameSFX;
	public AudioClip[] gameMusicClips;
	private bool isSoundOn;
	
	void Awake () {
		
		if (_obj)
			Destroy(gameObject);
		else
		{
			_obj = this;
			DontDestroyOnLoad(this);
		} 
		
		if(PlayerPrefs.GetInt("musicOn") == 0){
			isSoundOn = true;
		}
	}
	
	//for mute button toggle
	public void soundOnOff() {
		if(PlayerPrefs.GetInt("musicOn") == 0){
			PlayerPrefs.SetInt("musicOn", 1);
			isSoundOn = false;
		}
		else{
			PlayerPrefs.SetInt("musicOn",0);
			isSoundOn = true;
		}
		toggleSoundButton();
	} 
	
	  
	void EnableSoundHandler() {
	 	toggleSoundButton(); 
	}
	
		
	public void toggleSoundButton()
	{ 
		// With no soundHandler assigned nothing changes, not even the mute state of the sources,
		// so a scene must hand in its icon container before calling this.
		if(soundHandler != null)
		{ 
			if(isSoundOn){
				soundHandler.transform.GetChild(0).gameObject.SetActive(true);
				soundHandler.transform.GetChild(1).gameObject.SetActive(false);
			}
			else
			{
				soundHandler.transform.GetChild(0).gameObject.SetActive(false);
				soundHandler.transform.GetChild(1).gameObject.SetActive(true);
			}
			
			for(int i=0;i < gameSFX.Length;i++) 
			{ 
				gameSFX[i].mute = !isSoundOn;
			}
		}
	}
	
	
	public void MuteIntroMusic( bool isSoundOn)
	{
		gameSFX[0].mute = !isSoundOn;
	}
	
	public void StopAllSounds()
	{
		for(int i=0;i < gameSFX.Length;i++) 
		{ 
			gameSFX[i].Stop();
		}
	}
	
	public void StopIntroMusic()
	{
		gameSFX[0].Stop();
	}
	
	public void PlayIntroMusic()
	{
		// DEFAULT 0 picks clip 0 at spatial blend 0.35; any other value picks clip 1 at 0.25.
		if(PlayerPrefs.GetInt("DEFAULT") == 0){  
			gameSFX[0].clip = gameMusicClips[0];
			gameSFX[0].spatialBlend = 0.35f;
		}
		else{ 
			gameSFX[0].clip = gameMusicClips[1];
			gameSFX[0].spatialBlend = 0.25f;
		} 
		gameSFX[0].Play();
	}
	
	public void PlayBallHitSound()
	{
		gameSFX[2].Play();
	}
	
	public void PlayBowledSound()
	{
		gameSFX[3].Play();
		gameSFX[4].Play();
	}
	
	public void PlaySixHitSound()
	{
		gameSFX[5].Play();
	} 
	
	public void PlayMileStoneSound()
	{
		gameSFX[6].Play();
	}
	
	public void PlayCrowdSound()
	{
		gameSFX[7].Play();
	}

}

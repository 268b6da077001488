using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager instance;
	
	public static SoundManager Instance
	{
		get{return instance;}
	}
	
	public AudioSource MenuMusic;
	public AudioSource LevelMusic;
	public AudioSource MoreSpeed;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Called every OnGUI: starts the menu music once, stops the level music, and stops both with
	/// music off.
	/// </summary>
	public void PlayMenu()
	{
		Play(MenuMusic, LevelMusic);
	}
	
	public void PlayLevel()
	{
		Play(LevelMusic, MenuMusic);
	}
	
	void Play(AudioSource music, AudioSource other)
	{
		other.Stop();
		if(!Preferences.Instance.musicEnabled)
			music.Stop();
		else if(!music.isPlaying)
			music.Play();
	}
}

using UnityEngine;

/// <summary>
/// The saved settings and scores: music on or off, the last score and the three best, best first.
/// </summary>
public class Preferences : MonoBehaviour
{
	static Preferences instance;
	
	public static Preferences Instance
	{
		get{return instance;}
	}
	
	public bool musicEnabled;
	public int lastScore;
	public int[] score = new int[3];
	
	void Awake()
	{
		instance = this;
		musicEnabled = PlayerPrefs.GetInt("musicEnabled", 1) == 1;
		lastScore = PlayerPrefs.GetInt("lastScore");
		for(int i = 0; i < score.Length; i++)
			score[i] = PlayerPrefs.GetInt("score" + i);
	}
	
	public void SaveConfigs()
	{
		PlayerPrefs.SetInt("musicEnabled", musicEnabled ? 1 : 0);
		PlayerPrefs.SetInt("lastScore", lastScore);
		for(int i = 0; i < score.Length; i++)
			PlayerPrefs.SetInt("score" + i, score[i]);
		PlayerPrefs.Save();
	}
	
	public void InsertScore(int value)
	{
		lastScore = value;
		for(int i = 0; i < score.Length; i++)
		{
			if(value > score[i])
			{
				// The scores below move one place down; the last one drops out.
				for(int j = score.Length - 1; j > i; j--)
					score[j] = score[j - 1];
				score[i] = value;
				break;
			}
		}
	}
}

/*
 * Switches MusicsManager to LevelName's main track or to the current secondary track.
 */
using UnityEngine;

public class MusicFadeButton : MonoBehaviour {
	
	public string LevelName;

	public void PlayMainMusic()
	{
		MusicsManager.Instance.PlayNormalMusic(LevelName,false);
	}

	public void PlaySecondMusic()
	{
		MusicsManager.Instance.PlaySecondaryMusic();
	}
		
}

/*
 * Thin wrapper around one AudioSource. assignSource must be called first, because play, stop and
 * clip assignment all use the stored source directly.
 */
using UnityEngine;

public class soundPlayer {

	
	AudioSource currentAudioSource;
	
	public soundPlayer(){
	}
	
	public void playAudio(){
	
		currentAudioSource.Play();
	}
	
	public void stopAudio()
	{
		currentAudioSource.Stop();
	}
	
	
	public void assignSource(AudioSource asource) {
	
		currentAudioSource = asource;
	}
	
	public void assignAudioClip(AudioClip aclip){
	
		currentAudioSource.clip = aclip;
	}
}

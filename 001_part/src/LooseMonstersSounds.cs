/*
 * Plays lose-screen sounds on the first AudioSource on this object that is not playing, with a
 * random clip from the given set and the pitch shifted randomly by up to 0.1 either way.
 */
using UnityEngine;

public class LooseMonstersSounds : MonoBehaviour {

	public AudioClip[] shooshClips;
	public AudioClip[] shwishClips;
	public AudioClip[] sadClips;

	AudioSource[] audioSources;

	void Start () {
		audioSources = GetComponents<AudioSource> ();
	}
		
	public void PlayShooshSound(){
		ChooseAudioSource (shooshClips, 0.9f);
	}

	public void PlayShooshSoundHighPitch(){
		ChooseAudioSource (shwishClips, 1.3f);
	}

	public void PlaySadSound(){
		ChooseAudioSource (sadClips, 1);
	}
		
	void ChooseAudioSource(AudioClip[] clips, float pitch){
		// If every source is busy, the sound is dropped.
		foreach (AudioSource source in audioSources) {
			if(!source.isPlaying){
				source.clip = clips[Random.Range(0, clips.Length)];
				source.pitch = pitch +  Random.Range(-0.1f, 0.1f);
				source.Play ();
				return;
			}
		}
	}

}

/*
 * Plays effects and music on two AudioSources by clip number; BGMPauseToPlay unpauses when that
 * clip is already set, while BGMStopToPlay always stops and starts afresh.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource seSource;
	public AudioSource bgmSource;
	public AudioClip[] seClips;
	public AudioClip[] bgmClips;

	//効果音を一回
	public void SEPlay(int no, float volume){
		seSource.clip = seClips [no];
		seSource.volume = volume;
		seSource.Play ();
	}

	//止めて最初から
	public void BGMStopToPlay(int no){
		bgmSource.Stop ();
		bgmSource.clip = bgmClips [no];
		bgmSource.Play ();
	}

	//今の曲なら続きから、ちがう曲なら最初から
	public void BGMPauseToPlay(int no){
		if (bgmSource.clip == bgmClips [no]) {
			bgmSource.UnPause ();
		} else {
			bgmSource.clip = bgmClips [no];
			bgmSource.Play ();
		}
	}
}

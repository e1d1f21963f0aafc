/*
 * Keeps one sound player alive across scenes and plays clips from three numbered arrays through
 * three AudioSources: one for effects, one for voices and a looping one for music. The first
 * access to Instance instantiates the Resources "SoundManager" prefab, whose Awake registers the
 * copy and creates the sources; any later copy destroys itself in Awake.
 */
using UnityEngine;

// ゲームの音をまとめて鳴らす（シーンをまたいで一つだけ）
public class SoundManager : MonoBehaviour {

	static SoundManager instance;
	/// <summary>
	/// Static, so it survives scene loads; -1 means no music has been asked for yet.
	/// </summary>
	public static int BGMnum = -1; //今流しているBGMの番号

	//番号順のクリップ（ResourcesのSoundManagerプレハブに入れてある）
	public AudioClip[] seArray = new AudioClip[0];
	public AudioClip[] voiceArray = new AudioClip[0];
	public AudioClip[] bgmArray = new AudioClip[0];

	AudioSource seSource;
	AudioSource voiceSource;
	AudioSource bgmSource;

	public static SoundManager Instance {
		get {
			//なければプレハブから作ってずっと残す
			if(instance == null){
				Instantiate(Resources.Load("SoundManager"));
			}
			return instance;
		}
	}

	void Awake () {
		//二つ目は消す
		if(instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		seSource = gameObject.AddComponent<AudioSource>();
		voiceSource = gameObject.AddComponent<AudioSource>();
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
	}

	public void PlaySE (int n) {
		AudioClip clip = getClip(seArray, n);
		if(clip != null){
			seSource.clip = clip; //最後に鳴らしたSE
			seSource.PlayOneShot(clip);
		}
	}

	//ボイスは前のを止めて鳴らす
	public void PlayVoice (int n) {
		AudioClip clip = getClip(voiceArray, n);
		if(clip != null){
			voiceSource.Stop();
			voiceSource.clip = clip;
			voiceSource.Play();
		}
	}

	//同じ曲が流れていればそのまま
	public void PlayBGM (int n) {
		// Only skips when the same number is still playing; a stopped track with the same number
		// restarts.
		if(n == BGMnum && bgmSource.isPlaying){
			return;
		}
		BGMnum = n;
		bgmSource.Stop();
		// An out-of-range number leaves the music stopped, but BGMnum still records it.
		bgmSource.clip = getClip(bgmArray, n);
		if(bgmSource.clip != null){
			bgmSource.Play();
		}
	}

	AudioClip getClip (AudioClip[] clips, int n) {
		// Any index outside the array gives null, so callers play nothing, e.g. PlaySE(25) with 25
		// clips.
		if(n < 0 || n >= clips.Length){
			return null;
		}
		return clips[n];
	}
}

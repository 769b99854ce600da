using UnityEngine;

/// <summary>
/// Plays the sounds (Resources "Sounds/&lt;Sound&gt;") when the sound setting is on, and the background
/// music when the music setting is on.
/// </summary>
[Prefab(name = "Prefabs/Sound/SoundManager", siblingIndex = 0)]
public class SoundManager : SingletonPrefab<SoundManager>
{
	public enum Sound
	{
		POPUP,
		CASH_RECEIVER,
		DEAL_CARD_2,
		DICE_OPEN,
		DICE_SHAKE,
		GET_COIN_1,
		GET_REWARD,
		HAVE_MSG,
		JOIN_GAME,
		LEAVE_GAME,
		PIGGY_BREAK,
		UP_LEVEL,
		WHEEL_REEL
	}

	private const string MUSIC = "Sounds/MUSIC";

	public AudioSource soundSource;
	public AudioSource musicSource;

	public void PlaySound(Sound sound, bool loop = false)
	{
		if (!AppUtils.IsOnSound()) {
			return;
		}
		AudioClip clip = Resources.Load<AudioClip>("Sounds/" + sound);
		if (loop) {
			soundSource.clip = clip;
			soundSource.loop = true;
			soundSource.Play();
		} else {
			soundSource.PlayOneShot(clip);
		}
	}

	public void PlayMusic()
	{
		if (!AppUtils.IsOnMusic()) {
			return;
		}
		musicSource.clip = Resources.Load<AudioClip>(MUSIC);
		musicSource.loop = true;
		musicSource.Play();
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}
}

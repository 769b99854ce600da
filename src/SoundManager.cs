using UnityEngine;

/// <summary>
/// Plays the sounds (its prefab's clips, one per Sound in order) when the sound setting is on, and the
/// background music when the music setting is on.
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

	public AudioClip[] clips;
	public AudioClip music;
	public AudioSource soundSource;
	public AudioSource musicSource;

	public void PlaySound(Sound sound, bool loop = false)
	{
		if (!AppUtils.IsOnSound()) {
			return;
		}
		AudioClip clip = clips[(int)sound];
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
		musicSource.clip = music;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}
}

using UnityEngine;

/***    
 * @class   BGM.
 * @brief   BGMの再生、停止、フェードアウトを制御する.
*/
public class BGM : MonoBehaviour {

	/** @brief 最初に再生するBGM. */
	public GameObject firstAudio;

	/** @brief 再生中のBGM. */
	private AudioSource audioSource;
	/** @brief フェードアウト中か. */
	private bool isFadeout = false;
	/** @brief フェードアウトのスピード. */
	private float fadeoutSpeed = 1.0f;

	void Awake() {
		SetAudio(firstAudio);
	}

	/// <summary>
	/// Lowers the volume by speed x deltaTime each frame of a fade-out and stops the track at zero.
	/// </summary>
	void Update() {
		if (!isFadeout) {
			return;
		}
		audioSource.volume -= fadeoutSpeed * Time.deltaTime;
		if (audioSource.volume <= 0f) {
			audioSource.volume = 0f;
			StopSound();
		}
	}

	/// <summary>
	/// The AudioSource on obj becomes the track.
	/// </summary>
	public void SetAudio(GameObject obj) {
		audioSource = obj.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the track from full volume.
	/// </summary>
	public void PlaySound() {
		isFadeout = false;
		audioSource.volume = 1.0f;
		audioSource.Play();
	}

	public void StopSound() {
		isFadeout = false;
		audioSource.Stop();
	}

	public void SetFadeoutSound() {
		SetFadeoutSound(1.0f);
	}

	public void SetFadeoutSound(float speed) {
		fadeoutSpeed = speed;
		isFadeout = true;
	}
}

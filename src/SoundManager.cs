/*
 * Plays the game's sound effects when its methods are invoked by message name, as MyCarControl
 * does with PlayCollisionAudio, PlayWinningAudio and PlayFailAudio on the MainCamera object. Each
 * method stops its own AudioSource, then plays its clip once on it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

		public AudioSource collisionAudioSource;
		public AudioSource winningSoundAudioSource;
		public AudioSource failSoundAudioSource;
		public AudioSource DestructionSoundAudioSource;
		public AudioClip collision;
		public AudioClip winningSound;
		public AudioClip failSound;
		public AudioClip DestructionSound;

		// Use this for initialization
		void Start () {

		}

			// Update is called once per frame
		void Update () {

		}

		void PlayCollisionAudio()
		{
				collisionAudioSource.Stop ();
				collisionAudioSource.PlayOneShot (collision);
		}

		void PlayWinningAudio()
		{
				winningSoundAudioSource.Stop ();
				winningSoundAudioSource.PlayOneShot (winningSound);
		}

		void PlayDestructionAudio()
		{
				DestructionSoundAudioSource.Stop ();
				DestructionSoundAudioSource.PlayOneShot (DestructionSound);
		}

		void PlayFailAudio()
		{
				failSoundAudioSource.Stop ();
				failSoundAudioSource.PlayOneShot (failSound);
		}
	
}

/*
 * Plays a tinted spawn effect. SetColor sets the start colour of both particle systems. Play
 * starts them and creates a temporary 3D AudioSource at this position, routed to mixerGroup and
 * destroyed after the clip's length.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SpawnParticleManager : MonoBehaviour {

	public ParticleSystem particles;
	public ParticleSystem lines;
	public AudioMixerGroup mixerGroup;
	public AudioClip clip;

	public void SetColor(Color color)
	{
		var mainParticle = particles.main;
		mainParticle.startColor = color;

		var mainLine = lines.main;
		mainLine.startColor = color;
	}

	public void Play()
	{
		particles.Play();
		lines.Play();

		PlaySoundAtCurrentPosition();
	}

	private void PlaySoundAtCurrentPosition() {
		GameObject soundGameObject = new GameObject("One shot spawn audio");
		soundGameObject.transform.position = this.transform.position;
		AudioSource audioSource = soundGameObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		audioSource.outputAudioMixerGroup = this.mixerGroup;
		audioSource.Play();
		audioSource.spatialBlend = 1.0f;
		Destroy(soundGameObject, clip.length);
	}
}

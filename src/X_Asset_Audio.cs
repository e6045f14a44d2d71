/*
 * Plays named sounds for an asset by picking a random clip from the matching bundle and sending it
 * to SoundManager at the asset's body center. Without an asset set by Initialization, PlaySound
 * does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SoundBundle {
	public string name;
	public AudioClip crowdSound;
	public AudioClip[] takeSound;

	public AudioClip TakeRandomSound() {
		// An empty array gives null instead of an out-of-range index.
		if (takeSound.Length == 0) {
			return null;
		}
		return takeSound [Random.Range (0, takeSound.Length)];
	}
}

public class X_Asset_Audio : MonoBehaviour {
	
	public SoundBundle[] soundBundles;
	
	Game gameManager;
	X_Asset asset;
	
	public void Initialization(Game game, X_Asset asset) {			
		this.asset = asset;
		gameManager = game;
	}
	
	public void PlaySound(string soundName) {
		PlaySound (soundName, soundBundles);
	}
	
	public void PlaySound(string soundName, SoundBundle[] bundles) {
		if (!asset || !asset.anatomy || !asset.anatomy.bodyCenter) {
			return;
		}
		SoundManager.Instance.Play3DClip(GetClipByName(soundName, bundles), asset.anatomy.bodyCenter.position, false);
	}

	AudioClip GetClipByName(string soundName, SoundBundle[] bundles) {
		for (int i = 0; i < bundles.Length; i++) {
			SoundBundle bundle = bundles[i];
			// The first bundle with a matching name wins; with no match, a null clip is passed on.
			if (bundle.name == soundName) {
				return bundle.TakeRandomSound();
			}
		}
		return null;
	}
	
	public void UnloadAudioClips() {
		for (int i = 0; i < soundBundles.Length; i++) {
			SoundBundle soundBundle = soundBundles [i];
			for (int c = 0; c < soundBundle.takeSound.Length; c++) {
				AudioClip clip = soundBundle.takeSound[c];
				if (clip != null) {
					clip.UnloadAudioData();
				}
			}
		}

		// Afterwards every lookup finds no bundle.
		soundBundles = new SoundBundle[0];	
	}
}

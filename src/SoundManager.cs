/*
 * Plays one-shot clips through a pool of AudioSources, plus a looping background sound. The first
 * instance becomes Instance and takes the UI and asset mixer groups from the audio mixer of the
 * object named _Game. Each frame, Update empties the set of clip names played this frame and sets
 * the background volume from the sub-state and editor camera zoom. PlayClipAtPoint skips null
 * clips and any clip name already played this frame. It then sets up a free pooled source and
 * returns it to the pool after the clip's length.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using System.Collections;

public class SoundManager : MonoBehaviour {

	private Game game;

    private AudioMixerGroup guiMixerGroup;
    private AudioMixerGroup assetMixerGroup;

	[HideInInspector]
	public static SoundManager Instance = null;

	[Header("Volume")]
	[Range(0, 1)]
	public float guiVolume = 1f;
	[Range(0, 1)]
	public float assetVolume = 1f;

	[Header("Range")]
	[Tooltip("How far a sound can be heard")]
	public float maxSoundRange = 30f;

    private AudioSource sceneSound;
    private SoundPool soundPool;

    //Prevent playing the same sound multiple times in one frame
    // Changed to Name of clip instead of object for World Builder layer editor
    private HashSet<string> frameSounds = new HashSet<string>();

    void Awake() {
		// A later instance returns here and leaves its fields unset.
		if (Instance) {
			return;
		}
		Instance = this;

        AudioMixer audioMixer = GameObject.Find("_Game").GetComponent<Game>().GetAudioMaster();
        guiMixerGroup = audioMixer.FindMatchingGroups("UI")[0];
        assetMixerGroup = audioMixer.FindMatchingGroups("Assets & Powers")[0];

        game = Game.game;

        soundPool = new SoundPool(game);

        sceneSound = gameObject.AddComponent<AudioSource>();

        frameSounds = new HashSet<string>();
	}
		
	void Update(){
		frameSounds.Clear ();

        if (game && game.gui)
        {
            if (game.gui.guiSubState == GuiSubState.editorActive || game.gui.guiSubState == GuiSubState.editorPlay || game.gui.guiSubState == GuiSubState.playPlay)
            {
                if (game.controls && game.controls.cameras && game.controls.cameras.editorCamera)
                {
                    // Volume falls as zoom distance grows, so a zoom of -5 gives 0.5 / 5 = 0.1.
                    sceneSound.volume = .5f / -game.controls.cameras.editorCamera.zoom;
                }
                else
                {
                    sceneSound.volume = AudioListener.volume;
                }
            }
            else
            {
                // Silent outside the editor and play sub-states.
                sceneSound.volume = 0f;
            }
        }
    }

	public void Play2DClip(AudioClip clip, bool force = false){
        // 2D clips use guiVolume, while both 2D and 3D clips go to the asset mixer group.
        PlayClipAtPoint(clip, assetMixerGroup, Vector3.zero, guiVolume, false, force);
	}

	public void Play3DClip(AudioClip clip, Vector3 position, bool force = false){
        PlayClipAtPoint(clip, assetMixerGroup, position, assetVolume, true, force);
	}

    void PlayClipAtPoint(AudioClip clip, AudioMixerGroup mixerGroup, Vector3 position, float volume, bool is3D, bool force)
    {
        if (clip == null)
        {
            return;
        }

        // Changed to Name of clip instead of object for World Builder layer editor
        if (frameSounds.Contains(clip.name))
        {
            return;
        }

        AudioSource pooled = soundPool.GetPooledObject(force);

        // there are no free items in the pool right now
        if (pooled == null)
        {
            return;
        }

        // Recorded only after a source was found, so a clip dropped for lack of sources can still
        // play later in the same frame.
        frameSounds.Add(clip.name);
        pooled.gameObject.transform.position = position;
        pooled.clip = clip;
        pooled.volume = volume * AudioListener.volume;
        pooled.outputAudioMixerGroup = mixerGroup;

        pooled.maxDistance = maxSoundRange;
        pooled.minDistance = 1;
        // Either full 3D with linear falloff between 1 and maxSoundRange, or plain 2D.
        pooled.spatialBlend = is3D ? 1 : 0;
        pooled.spatialize = is3D;
        pooled.rolloffMode = AudioRolloffMode.Linear;

        pooled.Play();

        // Repool the audiosource
        StartCoroutine(PutSoundBackAfterTime(pooled, clip.length));
    }

    IEnumerator PutSoundBackAfterTime(AudioSource audioSource, float time)
    {
        yield return new WaitForSeconds(time);

        soundPool.AddObjectToPool(audioSource);
    }

    public void SetBackgroundSound(AudioClip backgroundSound)
    {
        sceneSound.clip = backgroundSound;
        sceneSound.Play();
        sceneSound.loop = true;
    }
}

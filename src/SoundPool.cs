/*
 * Fixed pool of ten AudioSources on inactive AudioHelper objects, where an inactive object marks a
 * free source. GetPooledObject activates and returns the first free one. When all are busy, it
 * returns the first entry if force is set and null otherwise. AddObjectToPool frees a source by
 * deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundPool
{
    List<AudioSource> pooledObjects;
    const int POOL_SIZE = 10;
    private Game game;

    public SoundPool(Game game)
    {
        pooledObjects = new List<AudioSource>();
        for (int i = 0; i < POOL_SIZE; i++) {
            GameObject obj = new GameObject("AudioHelper");
            AudioSource source = obj.AddComponent<AudioSource>();
            pooledObjects.Add(source);

            source.gameObject.SetActive(false);
        }

        this.game = game;
    }

    public AudioSource GetPooledObject(bool force)
    {
        foreach (AudioSource audioSource in pooledObjects)
        {
            if (!audioSource.gameObject.activeInHierarchy)
            {
                audioSource.gameObject.SetActive(true);
                return audioSource;
            }
        }

        return force ? pooledObjects[0] : null;
    }

    public void AddObjectToPool(AudioSource obj)
    {
        obj.gameObject.SetActive(false);
    }
}

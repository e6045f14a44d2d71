/*
 * Reuses Projectile instances for one character. GetPooledObject reactivates the first inactive
 * pooled projectile, or instantiates a new one, initializes it with the game and this pool,
 * parents it under the scene asset container and records it. AddObjectToPool only deactivates,
 * making the object available again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectilePool {

    private List<Projectile> pooledObjects;

    private Projectile prefab;

    private Game game;

    private X_CharacterAsset characterAsset;

    public ProjectilePool(Projectile prefab, Game game, X_CharacterAsset characterAsset) {
        this.pooledObjects = new List<Projectile>();
        this.prefab = prefab;
        this.game = game;
        this.characterAsset = characterAsset;
	}

    public Projectile GetPooledObject() {
        foreach (Projectile obj in pooledObjects) {
            // An inactive object is one previously returned through AddObjectToPool.
            if (!obj.gameObject.activeInHierarchy) {
                obj.gameObject.SetActive(true);
                return obj;
            }
        }

        Projectile newObj = GameObject.Instantiate(prefab);
        newObj.Initialization(game, this);
        newObj.gameObject.transform.parent = game.scene.assetStuff.transform;

        pooledObjects.Add(newObj);
        return newObj;
    }

    public void AddObjectToPool(Projectile obj) {
        obj.gameObject.SetActive(false);
    }

    public void ClearPool()
    {
        foreach (Projectile p in pooledObjects)
        {
            if (p != null)
            {
                GameObject.Destroy(p);
            }
        }
        // Emptying the list means later requests create fresh instances.
        pooledObjects.Clear();
    }
}

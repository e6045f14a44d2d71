/*
 * On death, spawns bonesBlast at the skeleton's position, rotation and scale under the scene's
 * asset container, plays a sound, then calls Kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class X_Skeleton : X_CharacterAsset
{

    public GameObject bonesBlast;
    private GameObject blast;


    public override void OnDead()
    {
        base.OnDead();

        blast = Instantiate(bonesBlast, transform.position, transform.rotation);
        blast.transform.parent = game.scene.assetStuff.transform;
        blast.transform.localScale = transform.localScale;
        _audio.PlaySound("woodburst");

        // The timer runs as a coroutine on game, not on this object, and destroys the blast once
        // it expires.
        game.StartCoroutine(RemoveAfterSeconds(X_Die.DESPAWN_TIME));
        Kill();
    }

    IEnumerator RemoveAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(blast);
    }
}

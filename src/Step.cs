/*
 * Serializable base for one blueprint step. It holds the game and blueprint references, the talk
 * text, a camera position and a completed flag. It declares no-op virtual Initialization
 * overloads, SetupCondition, StartStep and Reset for subclasses to override. X_Blueprint calls
 * Reset on every step each time it recalculates, and it starts the first step whose completed flag
 * is still false.
 */
using UnityEngine;
using System;

[Serializable]
public class Step
{
    protected Game game;
    protected X_Blueprint blueprint;
    public string talk;
    public Vector3 position;

    /// <summary>
    /// Set by X_Blueprint's settle coroutines and restored by index from save data.
    /// </summary>
    public bool completed = false;

    public Step(Game game, X_Blueprint blueprint)
    {
        this.game = game;
        this.blueprint = blueprint;
    }

    public virtual void Initialization()
    {
    }

    public virtual void Initialization(string talk, Vector3 position)
    {
    }

    public virtual void Initialization(string talk, Vector3 position, string action)
    {
    }

    public virtual void Initialization(string talk, Vector3 position, string asset, string assetPosition)
    {
    }

    public virtual void Initialization(string talk, Vector3 position, string asset, Vector3 assetPosition)
    {
    
    }

    public virtual void Initialization(string talk, Vector3 position, string asset, Vector3 assetPosition, Vector3 assetRotation)
    {

    }

    public virtual void Initialization(string talk, Vector3 position, string[] multipleAssets, Vector3[] multipleAssetPositions, bool uncompletable)
    {

    }

    public virtual void Initialization(string talk, Vector3 position, string assetStacks, int amount)
    {

    }

    public virtual void SetupCondition()
    {

    }

    public virtual void StartStep()
    {
    }

    public virtual void Reset()
    {
    }
}

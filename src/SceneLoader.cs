/*
 * Base for scene loaders; subclasses use the game reference set by Initialization.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    protected Game game;

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }
}

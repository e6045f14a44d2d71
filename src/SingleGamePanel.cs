/*
 * Panel that holds a post id. The setters return the panel for chaining, and UnsetPostId resets
 * the id to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleGamePanel : Panel
{
    private Game game;

    private int postId;

    private bool isInitialized;

    public void Initialization(Game game)
    {
        this.game = game;

        isInitialized = true;
    }

    public SingleGamePanel SetPostId(int id)
    {
        postId = id;
        return this;
    }

    public SingleGamePanel UnsetPostId()
    {
        postId = 0;
        return this;
    }

    public int GetPostId()
    {
        return postId;
    }
}

/*
 * Snaps positions to a square grid on x and z and shows a grid renderer sized to the cell size.
 */
using UnityEngine;

public class Grid : MonoBehaviour {

    public float gridsize;

    public bool gridOn;

    public float rotationSnap = 15.0f;

    private Renderer gridVisualization;
    private Game game;

    private Vector3 startingPosition;

    private Vector3 oldGridPosition = Vector3.zero;


    public void Initialization(Game game)
    {
        this.game = game;
        gridVisualization = GetComponentInChildren<Renderer>();

        SetGridToggle(gridOn);

        startingPosition = transform.position;
    }

    public void Update()
    {
        Vector3 scale = gridVisualization.transform.localScale;
        // Scale is 20 times gridsize on local x and y, refreshed every frame so a change to
        // gridsize takes effect at once.
        scale.x = gridsize * 20.0f;
        scale.y = gridsize * 20.0f;
        gridVisualization.transform.localScale = scale;
    }

    public void StartDrag()
    {
        // StartDrag and StopDrag only toggle the renderer, while SetGridToggle activates or
        // deactivates the whole object.
        gridVisualization.enabled = true;
    }

    public void StopDrag()
    {
        gridVisualization.enabled = false;
    }

    public Vector3 GridPosition(Vector3 pos)
    {
        // With snapping off, the position is returned unchanged.
        if (!gridOn)
            return pos;

        Vector3 v;

        v = pos / gridsize;

        // Rounds x and z to the nearest multiple and keeps y: gridsize 2 turns (3.4, 1, -4.9) into
        // (4, 1, -4). gridsize must not be zero.
        Vector3 NewVector = new Vector3(Mathf.Round(v.x) * gridsize, pos.y, Mathf.Round(v.z) * gridsize);

        if (oldGridPosition != NewVector)
        {
            MovedInGrid( NewVector );
        }

        return NewVector;
    }

    private void MovedInGrid( Vector3 position )
    {
        gridVisualization.transform.position = new Vector3( position.x, gridVisualization.transform.position.y, position.z );
    }

    public void SetGridToggle(bool onOff)
    {
        this.gridOn = onOff;


        gridVisualization.gameObject.SetActive( gridOn );
    }

    public void SwitchGridToggle()
    {
        this.gridOn = !gridOn;

        this.SetGridToggle(gridOn);
    }
}

/*
 * Drives the editor view: this rig pans and rotates, stays inside a square world area, and its
 * child MainCamera's local z serves as zoom. Update applies wheel zoom, queues delayed change
 * hooks and eases the rig back inside bounds. SmoothGoTo glides to a pose, and StartPlaymode and
 * StopPlaymode use it to save and then restore the view. Initialization must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EditorCamera : TalnovoCamera
{

    [HideInInspector]
    public bool smoothFollow;

    [HideInInspector]
    public Transform smoothFollowTarget;

    private Vector3 smoothFollowOffset = Vector3.zero;

    /// <summary>
    /// Filled by StartPlaymode and restored by StopPlaymode.
    /// </summary>
    private Vector3 savePositionBeforePlay;
    private Quaternion saveRotationBeforePlay;
    private Quaternion standardRotation;
    private Vector3 saveZoomBeforePlay;


    public MainCamera mainCamera;

    public Transform cameraLocalContainer;



    public Vector3 standardZoom { get; set; }

    public float zoom { get; set; }

    public float zoomSpeed = 15f;


    private bool heightForMenu;

    private bool useMouse;

    /// <summary>
    /// Rig x and z are pulled back into the range -300 to 300.
    /// </summary>
    private float worldBoundries = 300f;

    private bool stopSmoothGoTo;

    private float checkZoomMovement;

    private Vector3 checkScrollMovement;

    private Quaternion checkRotationMovement;

    [HideInInspector]
    public List<ActionHook> onZoomed = new List<ActionHook>();

    [HideInInspector]
    public List<ActionHook> onScrolled = new List<ActionHook>();

    [HideInInspector]
    public List<ActionHook> onRotated = new List<ActionHook>();



    public override void Initialization(Game game)
    {
        base.Initialization(game);

        mainCamera.Initialization(game);

        standardRotation = transform.rotation;
        standardZoom = new Vector3(0,0,-10);

        // Read only once, so a later mouse/touch switch takes effect only after Initialization
        // runs again.
        useMouse = game.switchMouseTouch.useMouse;
    }

    void Update()
    {

        if(useMouse == true)
        {
            // Above height 70, only positive wheel input is applied, which moves the camera
            // forward along its view.
            if (mainCamera.transform.position.y <= 70f || mainCamera.transform.position.y > 70f && Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                // Example: zoomSpeed 15 and a wheel value of 0.1 move the camera 1.5 units along
                // its local forward axis.
                mainCamera.transform.Translate(new Vector3(0,0,zoomSpeed * Input.GetAxis("Mouse ScrollWheel")));
            }
        }

        zoom = mainCamera.transform.localPosition.z;

        // Compares against last frame's position, rotation and zoom, so zoom must be refreshed
        // before this call.
        this.CheckMovementHooks();

        this.CheckGlobalHeight();

        this.CheckWorldBoundries();
    }

    private void CheckWorldBoundries()
    {

        Vector3 t = this.transform.position;
        if(this.transform.position.x < -worldBoundries)
        {
            t.x = -worldBoundries;
        }
        if (this.transform.position.x > worldBoundries)
        {
            t.x = worldBoundries;
        }
        if(this.transform.position.z < -worldBoundries)
        {
            t.z = -worldBoundries;
        }
        if (this.transform.position.z > worldBoundries)
        {
            t.z = worldBoundries;
        }

        // Eases back instead of snapping: at 60 fps the factor is 0.25, so x = 310 becomes 307.5
        // in one frame.
        this.transform.position = Vector3.Lerp(this.transform.position, t, 15f * Time.deltaTime);

    }

    private void CheckGlobalHeight()
    {
        if(!heightForMenu)
        {
            if (mainCamera.transform.position.y > 10f)
            {
                // True while the main camera is above height 10, and false at 10 or below.
                heightForMenu = true;
            }
        }
        else if( mainCamera.transform.position.y <= 10f)
        {
            heightForMenu = false;
        }

    }

    private void CheckMovementHooks()
    {

        if (Input.touchCount > 1 || Input.GetAxis("Mouse ScrollWheel") != 0f || (Input.touchCount > 0 && Input.touches[0].deltaPosition.magnitude > 10f))
        {
            // Multi-touch, wheel input or a touch drag of more than 10 pixels cancels every
            // coroutine on this component, including pending hook triggers.
            this.StopAllCoroutines();
        }


        if (checkScrollMovement != this.transform.position)
        {
            // Each frame with a change queues another one-second delayed trigger, so a continuous
            // move can queue several.
            this.StartCoroutine(ScrolledHookDelay());
        }
        checkScrollMovement = this.transform.position;


        if(checkRotationMovement != this.transform.rotation )
        {
            this.StartCoroutine(RotatedHookDelay());
        }
        checkRotationMovement = this.transform.rotation;


        if (checkZoomMovement != this.zoom )
        {
            this.StartCoroutine(ZoomedHookDelay());
        }
        checkZoomMovement = this.zoom;
    }

    IEnumerator ZoomedHookDelay()
    {
        yield return new WaitForSeconds(1f);
        Core.TriggerHooks(onZoomed, new object[] { null, null });
    }
    IEnumerator RotatedHookDelay()
    {
        yield return new WaitForSeconds(1f);
        Core.TriggerHooks(onRotated, new object[] { null, null });
    }
    IEnumerator ScrolledHookDelay()
    {
        yield return new WaitForSeconds(1f);
        Core.TriggerHooks(onScrolled, new object[] { null, null });
    }



    public void SmoothGoTo(Vector3 position, Quaternion rotation, Vector3 zoom)
    {
        this.StopAllCoroutines();

        this.StopSmoothGoTo();

        // Hosted on game, so StopAllCoroutines here cannot end it; StopSmoothGoTo is the way to
        // end it.
        game.StartCoroutine(LerpTo2Seconds(position,rotation,zoom));
    }

    public void StopSmoothGoTo()
    {
        stopSmoothGoTo = true;
    }


    public void StartPlaymode()
    {
        savePositionBeforePlay = transform.position;
        saveRotationBeforePlay = transform.rotation;
        saveZoomBeforePlay = mainCamera.transform.localPosition;
    }

    public Vector3 currentZoom()
    {
        return mainCamera.transform.localPosition;
    }

    public void StopPlaymode()
    {
        SmoothGoTo(savePositionBeforePlay, saveRotationBeforePlay, saveZoomBeforePlay);
    }


    /// <summary>
    /// Runs for 2 seconds. It eases by 5·deltaTime each frame, roughly 8% at
    /// 60 fps, so it ends close to the target but not always on it.
    /// </summary>
    private IEnumerator LerpTo2Seconds(Vector3 position, Quaternion rotation, Vector3 zoom)
    {

        // A StopSmoothGoTo call during the run sets the flag again, and the loop then clears it
        // and exits on its next frame.
        this.stopSmoothGoTo = false;

        // i sums frame times, so the loop lasts about two seconds at any frame rate.
        for (float i = 0; i < 2; i += Time.deltaTime)
        {

            if(stopSmoothGoTo)
            {
                stopSmoothGoTo = false;
                break;
            }
            else
            {
				// position
                transform.position = Vector3.Lerp(transform.position, position, 5 * Time.deltaTime);
				// rotation
				transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 5 * Time.deltaTime);
				// zoom
				mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, zoom, 5 * Time.deltaTime);
				
				// next frame
				yield return 0;
			}

        }

    }


}

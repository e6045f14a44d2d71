/*
 * Keeps at most one ControlsInterface per concrete type under the gameplayControls transform and
 * switches which one is active. AddGameplayControlsCanvas instantiates and initializes a prefab
 * only when no instance of the same runtime type is registered; otherwise it returns the existing
 * one. ActivateGameplayControls turns every interface off, then turns on the first one matching
 * the given type.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayControls : MonoBehaviour {

    private Game game;

    public string button1, button2;
    public string buttonUp, buttonDown, buttonLeft, buttonRight;

    [HideInInspector]
    public List<ControlsInterface> controlsInterfaces = new List<ControlsInterface>();


    public ControlsInterface activeControlsInterface { get; set; }


    public void Initialization(Game game)
    {
        this.game = game;
    }



    public ControlsInterface AddGameplayControlsCanvas(ControlsInterface controlsInterfacePrefab)
    {
        if (ControlsInterfaceExisting(controlsInterfacePrefab) == null)
        {
            ControlsInterface current = Instantiate(controlsInterfacePrefab);
            current.Initialization(game);
            current.transform.parent = game.controls.gameplayControls.transform;

            controlsInterfaces.Add(current);

            return current;
        }
        else
        {
            return ControlsInterfaceExisting(controlsInterfacePrefab);
        }
    }


    public ControlsInterface ControlsInterfaceExisting(ControlsInterface controlsInterface)
    {
        foreach (ControlsInterface existing in controlsInterfaces)
        {
            // Matches by exact runtime type, so a subclass instance does not match its base type.
            if (existing.GetType() == controlsInterface.GetType())
            {
                return existing;
            }
        }
        return null;
    }


    public void ActivateGameplayControls(ControlsInterface setControls)
    {
        print(setControls.name);

        // Because everything is deactivated first, activeControlsInterface stays null if no
        // registered instance has the requested type.
        this.DeactivateAllGameplayControls();

        foreach (ControlsInterface control in controlsInterfaces)
        {
            if (control.GetType() == setControls.GetType())
            {
                control.Activate(true);
                activeControlsInterface = control;
                return;
            }
        }
    }

    public void DeactivateAllGameplayControls()
    {
        foreach (ControlsInterface control in controlsInterfaces)
        {
            control.Activate(false);
        }
        activeControlsInterface = null;
    }


    public RCC_MobileButtons GetCarControls()
    {
        foreach(ControlsInterface control in controlsInterfaces )
        {
            // Returns the first registered interface that carries an RCC_MobileButtons component,
            // or null if none does.
            if(control.GetComponent<RCC_MobileButtons>())
            {
                return control.GetComponent<RCC_MobileButtons>();
            }
        }
        return null;
    }

}

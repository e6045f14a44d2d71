/*
 * Game-rule helpers. Scoring calls pass points to the in-game score and to the points overlay.
 * Shooting picks which shoot controller fires at a tapped point. Win or fail checks wait 0.1
 * seconds, query game.assets and then call victory or failure on the GUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMechanics : MonoBehaviour {

    private Game game;


    public void Initialization( Game game )
    {
        this.game = game;
    }


    public void DoPoinzBig(int amount)
    {
        game.gui.guiPlay.guiIngame.Score(amount);
        game.gui.getPoinzOverlay.ShowAddedPoinzBig(amount);
    }
    public void DoPoinzSmall(int amount, Transform target)
    {
        game.gui.guiPlay.guiIngame.Score(amount);
        game.gui.getPoinzOverlay.ShowAddedPoinzSmall(amount, target);
    }



    public void RequestOneShotFromShootController(Vector3 inputPoint, X_Controls_Shoot controlShoot)
    {
        // Only the first X_Controls_Shoot under game.assets may trigger a shot, so a request sent
        // by every controller for the same input is handled once; with no controllers, the [0]
        // index throws.
        X_Controls_Shoot[] shootControllers = game.assets.GetComponentsInChildren<X_Controls_Shoot>();
        
        if(controlShoot == shootControllers[0])
        {
            FireClosestReadyShooterAtPoint( inputPoint,shootControllers );
        }
    }





    public void  FireClosestReadyShooterAtPoint(Vector3 inputPoint, X_Controls_Shoot[] controlsShoot)
    {

        Vector3 target = new Vector3();

        // If the ray hits nothing, target stays at the world origin.
        Ray ray = game.controls.cameras.activeCamera.ScreenPointToRay(inputPoint);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            target = hit.point;
        }

        X_Controls_Shoot closestController = null;
        float closestControllerRange = Mathf.Infinity;
        foreach(X_Controls_Shoot controller in controlsShoot)
        {
            foreach (ShotInPipeline shot in controller.shotsPipeline)
            {
                // A controller qualifies if any shot in its pipeline is ready.
                if (shot.CheckReady())
                {

                    // Keeps the controller whose asset is nearest the target; for example, ready
                    // controllers 8 and 5 units away leave the 5-unit one. The break skips that
                    // controller's remaining shots once it is recorded.
                    if (Vector3.Distance(controller.asset.transform.position, target) < closestControllerRange)
                    {
                        closestControllerRange = Vector3.Distance(controller.asset.transform.position, target);
                        closestController = controller;
                        break;
                    }

                }
            }
        }


     
        // When no controller has a ready shot, nothing fires.
        if( closestController )
        {
           closestController.FireRequestetShoot(target);
        }

    }






    public void CheckMoreFruitsBeforeWin(string slug)
    {
        StartCoroutine(CheckMoreFruitsBeforeWinCoroutine(slug));
    }
    public IEnumerator CheckMoreFruitsBeforeWinCoroutine(string slug)
    {
        // The asset count is taken 0.1 s later, not in the calling frame.
        yield return new WaitForSeconds(0.1f);
        List<X_Asset> moreFruits = game.assets.CheckIfAssetWithPowerExists(slug);

        if (moreFruits.Count == 0)
        {
            // Victory only when no asset with that power slug remains.
            game.gui.CallVictory(string.Empty);
        }
    }


    public List<string> GetAllSlugsFromAssetsWithPower(string checkSlug)
    {
        List<string> returnList = new List<string>();
        foreach(X_Asset asset in game.assets.assets)
        {
            if(asset.powers)
            {
                foreach(X_Power power in asset.powers.powers)
                {
                    if(power.slug == checkSlug)
                    {
                        // An asset with several matching powers is added once per match; assets
                        // without a powers component are skipped.
                        returnList.Add(asset.slug);
                    }
                }
            }
        }

        return returnList;
    }


    public void CheckMoreAssetsWithPowerBeforeWinFail(X_Power power, bool winFail)
    {
        StartCoroutine(CheckMoreAssetsWithPowerBeforeWinFailCoroutine(power.slug ,winFail));
    }
    public IEnumerator CheckMoreAssetsWithPowerBeforeWinFailCoroutine(string slug ,bool winFail)
    {
        yield return new WaitForSeconds(0.1f);
        List<X_Asset> assetsWithPower = game.assets.CheckIfAssetWithPowerExists(slug);

        if (assetsWithPower.Count == 0)
        {
            // Stops the in-game timer before the result; winFail true gives victory and false
            // gives failure.
            game.gui.guiPlay.guiIngame.ingameTimer.StopTimer();

            if(winFail)
            {
                game.gui.CallVictory(string.Empty);
            }
            else
            {
                game.gui.CallFailure(string.Empty);
            }
        }
    }


    public void CheckMoreAssetsNotPassedYetBeforeWinFail(bool winFail)
    {
        StartCoroutine(CheckMoreAssetsNotPassedYetBeforeWinCoroutine(winFail));
    }
    public IEnumerator CheckMoreAssetsNotPassedYetBeforeWinCoroutine(bool winFail)
    {
        yield return new WaitForSeconds(0.1f);
        List<X_WinWhenPassedInTime> assetsNotPassedYet = game.assets.CheckIfAssetWithWinWhenPassedInTimePowerExists();

        // An empty list also counts as all passed and triggers the result.
        bool allAssetsPassed = true;
        foreach(X_WinWhenPassedInTime passedPower in assetsNotPassedYet)
        {
            if(passedPower.passed == false)
            {
                allAssetsPassed = false;
            }
        }

        if(allAssetsPassed)
        {
            if (winFail)
            {
                game.gui.CallVictory(string.Empty);
            }
            else
            {
                game.gui.CallFailure(string.Empty);
            }
        }
    }
}

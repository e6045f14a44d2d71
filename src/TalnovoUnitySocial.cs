using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#if UNITY_SOCIAL_EXISTS
using UnitySocial;
#endif

public class TalnovoUnitySocial : MonoBehaviour {
    Game game;

    public void Initialization(Game game){
        this.game = game;
#if UNITY_SOCIAL_EXISTS
        HighscoreProvider.OnInit += HandleInitialized;
        HighscoreProvider.OnShouldPauseGame += HandleGameShouldPause;
        HighscoreProvider.OnShouldResumeGame += HandleGameShouldResume;
        HighscoreProvider.OnRewardClaimed += HandleRewardClaimed;
        HighscoreProvider.OnChallengeStarted += HandleChallengeStarted;
#endif
    }

    void HandleInitialized(bool success)
    {
        Debug.Log("Unity Social Initialized, success: "+success);
    }
	
    void HandleGameShouldPause()
    {
        Debug.Log("Game will pause");
    }
	
    void HandleGameShouldResume()
    {
        Debug.Log("Game will resume");
    }
    void HandleRewardClaimed(Dictionary<string, object> metadata)
    {
        Debug.Log("Got reward(s)!");
        foreach (KeyValuePair<string, object> pair in metadata)
        {
            Debug.Log("Reward: "+pair.Key+" - "+pair.Value+"!");
            if (pair.Key == "Prizes")
            {
                Debug.Log("Player should be awarded "+System.Convert.ToInt32(pair.Value)+"coins here!");
            }
        }
    }

    void HandleChallengeStarted(Dictionary<string, object> challenge, Dictionary<string, object> metadata)
    {
        Debug.Log("Got a challenge!");
        foreach (KeyValuePair<string, object> pair in challenge)
        {
            Debug.Log("Challenge: "+pair.Key+" - "+pair.Value+"!");
        }
        foreach (KeyValuePair<string, object> pair in metadata)
        {
            Debug.Log("ChallengeInfo: "+pair.Key+" - "+pair.Value+"!");
        }
    }
}

/*
 * Persistent singleton that holds the signed-in user's data and a notification count, and sends
 * coin and poinz increments to the server. Each increment runs as a coroutine. Requests of one
 * kind wait on a busy flag so that only one is in flight at a time, while coin and poinz requests
 * can overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurrentUser : MonoBehaviour {

  public enum PoinzType {
    None,
    Build,
    Play
  }

  /// <summary>
  /// Static access point, set by the first instance that calls Initialization.
  /// </summary>
  public static CurrentUser currentUser;
  public UserData currentUserData;
  public UserData currentUserDataLocalMirror;
  public UserData currentLocalUserData;
  bool alreadyTriedToLogin = false;
  public int notifications = 0;

  IEnumerator updateRemoteCoinsRoutine;
  IEnumerator updateRemotePoinzRoutine;
  public bool isUpdatingRemoteCoins = false;
  public bool isUpdatingRemotePoinz = false;

  int tempPoinzBuild = 0;
  int tempPoinzPlay = 0;

  public void Initialization() {
    // Later instances return here without being registered or kept across scene loads.
    if (CurrentUser.currentUser != null) return;
    DontDestroyOnLoad(this.gameObject);
    CurrentUser.currentUser = this;
  }

  public void SetAlreadyTriedToLogin(bool state = true) {
    alreadyTriedToLogin = state;
  }

  public bool GetAlreadyTriedToLogin() {
    return alreadyTriedToLogin;
  }

  public void AddNotification() {
    notifications++;
  }

  public void RemoveNotification() {
    // Clamped so the count never goes below zero: 0 becomes -1 and then 0 again.
    notifications--;
    notifications = Mathf.Max(0, notifications);
  }

  /// <summary>
  /// Server user data takes priority and goes to "LocalUserDataMirror". Local data is written to
  /// "LocalUserData" only when the server user has no username. With neither set, nothing is
  /// stored.
  /// </summary>
  public void StoreCurrentUserDataLocally() {
    if (currentUserData != null && !string.IsNullOrEmpty(currentUserData.username)) {
      PlayerPrefs.SetString("LocalUserDataMirror", JsonUtility.ToJson(currentUserData));
    }
    else if (currentLocalUserData != null && !string.IsNullOrEmpty(currentLocalUserData.username)) {
      PlayerPrefs.SetString("LocalUserData", JsonUtility.ToJson(currentLocalUserData));
    }
  }

  public void UpdateRemoteCoins(int amount) {
    StartCoroutine(UpdateRemoteCoinsRoutine(amount));
  }

  /// <summary>
  /// Waits until no other coin update is running. Coroutines resume one after another, so the first
  /// to wake sets the flag before the next one checks it.
  /// </summary>
  IEnumerator UpdateRemoteCoinsRoutine(int amount) {
    while (isUpdatingRemoteCoins) {
      yield return null;
    }

    isUpdatingRemoteCoins = true;

    // Needs currentUserData to be set, because its token goes into the request.
    TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest(Game.game, new PostWebRequestFormField[] {
      new PostWebRequestFormField("long_term_token", currentUserData.longTermToken),
      new PostWebRequestFormField("action", "add_coins"),
      new PostWebRequestFormField("amount", amount.ToString())
    }, Core.CreateTalnovoUrl(Game.game, "update-user", Core.TalnovoUrlTarget.API));

    ReturnDataCoroutine returnUpdateCoinsRoutine = new ReturnDataCoroutine(Game.game, talnovoWebRequest.PostRequestRoutine());
    yield return returnUpdateCoinsRoutine.coroutine;

    // A null result counts as a failed request. The busy flag is cleared on both paths so that
    // queued updates can go ahead.
    if (returnUpdateCoinsRoutine.result == null) {
      isUpdatingRemoteCoins = false;
      yield return null;
      yield break;
    }

    isUpdatingRemoteCoins = false;
    Debug.Log("Coins updated, new amount: " + returnUpdateCoinsRoutine.result);
  }

  public void UpdateRemotePoinz(int amount, PoinzType poinzType) {
    StartCoroutine(UpdateRemotePoinzRoutine(amount, poinzType));
  }

  IEnumerator UpdateRemotePoinzRoutine(int amount, PoinzType poinzType) {
    // Any type other than Play, including None, sends the build action.
    string action = "add_poinz_build";
    if (poinzType == PoinzType.Play) {
      action = "add_poinz_play";
    }

    while (isUpdatingRemotePoinz) {
      yield return null;
    }

    isUpdatingRemotePoinz = true;

    TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest(Game.game, new PostWebRequestFormField[] {
      new PostWebRequestFormField("long_term_token", currentUserData.longTermToken),
      new PostWebRequestFormField("action", action),
      new PostWebRequestFormField("amount", amount.ToString())
    }, Core.CreateTalnovoUrl(Game.game, "update-user", Core.TalnovoUrlTarget.API));
    
    ReturnDataCoroutine returnUpdatePoinzRoutine = new ReturnDataCoroutine(Game.game, talnovoWebRequest.PostRequestRoutine());
    yield return returnUpdatePoinzRoutine.coroutine;

    if (returnUpdatePoinzRoutine.result == null) {
      isUpdatingRemotePoinz = false;
      yield return null;
      yield break;
    }

    isUpdatingRemotePoinz = false;
    Debug.Log("Poinz updated, new amount: " + returnUpdatePoinzRoutine.result);
  }
}

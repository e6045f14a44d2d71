/*
 * Serializable user record that JsonUtility converts to and from JSON for PlayerPrefs storage.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserData {
  public string type;
  public string username;
  public int id;
  public string longTermToken;
  public int coins;
  public int poinzBuild;
  public int poinzPlay;
  public List<string> itemCollection = new List<string>();
}

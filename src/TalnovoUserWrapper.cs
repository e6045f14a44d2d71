/*
 * Serializable pair of a user token and its user record.
 */
using UnityEngine;

[System.Serializable]
public class TalnovoUserWrapper {
    public string userToken;
    public TalnovoUser user;
}

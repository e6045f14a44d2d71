/*
 * Serializable user record that holds only a nickname.
 */
using UnityEngine;

[System.Serializable]
public class TalnovoUser {
    public string nickname;
}

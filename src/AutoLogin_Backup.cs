/*
 * Declares a PostForm subclass with no members of its own.
 */
using UnityEngine;

public class AutoLogin_Backup : PostForm
{
}

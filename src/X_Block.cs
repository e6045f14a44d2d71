/*
 * On initialization, sets the rigidbody's center of mass to local (0, 2, 0).
 */
using UnityEngine;

public class X_Block : X_Asset
{   
	#region METHODS
	protected override void InitializationChild()
	{
        _rigidbody.centerOfMass =  new Vector3(0, 2, 0);
	}
	#endregion
}

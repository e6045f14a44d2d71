/*
 * Pulses the model's scale on every update around the scale captured at initialization.
 */
using UnityEngine;

public class X_RedNose : X_Asset
{
   #region VARIABLES
    private Vector3 modelStartScale;

    private const float speed = 5f;
    private const float size = 0.1f;

    #endregion


    #region METHODS
    protected override void InitializationChild()
	{
        modelStartScale = _animation.transform.localScale;  
	}
	protected override void UpdateChild()
	{
        Hover();
	}

    private void Hover()
    {
        // The offset swings between -0.1 and 0.1. A start scale of 1 on each axis pulses between
        // 0.9 and 1.1.
        float offset = Mathf.Sin(Time.time * speed) * size;
        Vector3 targetScale = new Vector3(offset, offset, offset);
        _animation.transform.localScale = modelStartScale + targetScale;
    }
	#endregion
}

/*
 * Pickup whose model pulses in size around the scale stored in InitializationChild. UpdateChild
 * calls Hover each time it runs.
 */
using UnityEngine;

public class X_Key_Gold : X_PickupAsset {

        private const float speed = 5f;
        private const float size = 0.1f;


        //******************************************************************
        protected override void InitializationChild ()
        {
                modelStartScale = _animation.transform.localScale;
        }

        //******************************************************************
        protected override void UpdateChild ()
        {
                Hover ();
        }

        void Hover ()
        {
                // The offset spans -0.1 to 0.1 on each axis, one cycle every 2π/5 ≈ 1.26 s. Adding
                // it to the stored scale keeps the scale from drifting.
                float newScale = Mathf.Sin (Time.time * speed) * size;
                Vector3 newVector = new Vector3 (newScale, newScale, newScale);
                _animation.transform.localScale = modelStartScale + newVector;
        }
}

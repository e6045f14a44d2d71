/*
 * Builds a stepped pyramid of die copies at startup by stacking square grids that shrink by one
 * per layer, with copies spaced 1.1 units apart.
 */
using UnityEngine;

public class PyramideCreator : MonoBehaviour
{
    public GameObject die;
    float _x = 0;
    float _y = 0;
    float _z = 0;
    /// <summary>
    /// With 100, layers run from 100×100 down to 1×1, so Start creates 338,350 copies in a single
    /// frame.
    /// </summary>
    int baseSize = 100;
    float spacing = 1.1f;

    // Use this for initialization
    void Start()
    {
        int layerSize = baseSize;
        for (int layer = 0; layer < baseSize; layer++)
        {
            for (int row = 0; row < layerSize; row++)
            {
                for (int column = 0; column < layerSize; column++)
                {
                    Instantiate(die, new Vector3(_x, _y, _z), Quaternion.identity);
                    _x += spacing;
                }

                _z += spacing;
                // Rewinds x to the row start, since layerSize × spacing is exactly how far the
                // column loop advanced it.
                _x -= layerSize * spacing;
            }
            _y += spacing;
            _z -= layerSize * spacing;
            layerSize--;
            // Shifts the next, one-smaller layer 0.5 inward on x and z so it sits over the layer
            // below.
            _x += 0.5f;
            _z += 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

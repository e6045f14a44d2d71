/*
 * Each frame, sets the LayoutElement's min and preferred height from the RectTransform's
 * sizeDelta.x at a 16:9 ratio, so 1600 gives 900.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleAspectRatioController : MonoBehaviour
{
    RectTransform rectTransform;
    LayoutElement layoutElement;

    public const float aspectRatio = 16 / 9f; // 1.77777777778;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        layoutElement = GetComponent<LayoutElement>();
    }

    void Update()
    {
        layoutElement.minHeight = rectTransform.sizeDelta.x / aspectRatio;
        layoutElement.preferredHeight = rectTransform.sizeDelta.x / aspectRatio;
    }
}

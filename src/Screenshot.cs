/*
 * One thumbnail in the screenshot list. It shows a texture as a sprite and keeps its file name.
 * SetScreenshotsController must be called before Select, which registers this screenshot with the
 * controller so that the previous selection is deselected before onSelect fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Screenshot : MonoBehaviour {

    ScreenshotsController screenshotsController;
    public UnityEvent onSelect;
    public UnityEvent onDeselect;
    public Image image;
    string filename;

    public void SetScreenshotsController(ScreenshotsController screenshotsController) {
        this.screenshotsController = screenshotsController;
    }

    public ScreenshotsController GetScreenshotsController() {
        return screenshotsController;
    }

    public void Select() {
        screenshotsController.SetScreenshot(this);
        onSelect.Invoke();
    }

    public void Deselect() {
        onDeselect.Invoke();
    }

    public void SetImage(Texture2D texture) {
        // The sprite covers the whole texture, with its pivot at the centre.
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    public void SetFilename(string filename) {
        this.filename = filename;
    }

    public string GetFilename() {
        return filename;
    }
}

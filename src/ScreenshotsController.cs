/*
 * Builds the screenshot list from thumbnail data and keeps a single selection. SetupScreenshots
 * instantiates the template for each thumbnail, decodes its base64 image into a texture, parents
 * it under the container and activates it, then selects the first entry and turns its toggle on.
 * SetScreenshot deselects the previous screenshot unless the same one is chosen again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenshotsController : MonoBehaviour {
    Screenshot screenshot;
    public Screenshot screenshotTemplate;
    public RectTransform screenshotsContainer;
    List<Screenshot> screenshots = new List<Screenshot>();

    public void SetScreenshot(Screenshot screenshot) {
        if(this.screenshot != null && this.screenshot != screenshot) {
            this.screenshot.Deselect();
        }
        this.screenshot = screenshot;
    }

    public Screenshot GetScreenshot() {
        return screenshot;
    }

    public void SetupScreenshots(ThumbnailElement[] screenshots) {
        foreach (ThumbnailElement thumbnailElement in screenshots) {
            Screenshot screenshot = Instantiate(screenshotTemplate);
            screenshot.SetScreenshotsController(this);
            byte[] bytes = System.Convert.FromBase64String(thumbnailElement.base64encoded);
            Texture2D tex = new Texture2D(512, 512);
            // LoadImage replaces the 512 by 512 size with the decoded image's own size.
            tex.LoadImage(bytes);
            screenshot.SetImage(tex);
            screenshot.SetFilename(thumbnailElement.filename);
            screenshot.transform.SetParent(screenshotsContainer);
            screenshot.gameObject.SetActive(true);
            this.screenshots.Add(screenshot);
        }
        // The list keeps its entries across calls, so after a second setup the first screenshot
        // from the earliest call is the one selected.
        if (this.screenshots.Count > 0) {
            SetScreenshot(this.screenshots[0]);
            // The template must carry a TalnovoToggle for this call to work.
            this.screenshots[0].GetComponent<TalnovoToggle>().On();
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AboutContentPanel : ContentPanel
{
    public Text aboutText;
    public LinkButton linkTemplate;
    public RectTransform itemHolder;

    private IEnumerator loadPanelRoutine;
    protected bool isLoaded;

    public override void LoadPanel()
    {
        base.LoadPanel();
        // Runs once per panel; links are only ever appended, so a second run would duplicate them.
        // A fetch stopped by UnloadPanel before it finished runs again here.
        if (isLoaded == false)
        {
            if (loadPanelRoutine != null) //Stop old fetch, if any
            {
                game.StopCoroutine(loadPanelRoutine);
            }
            loadPanelRoutine = LoadPanelRoutine(); //Reset fetch
            game.StartCoroutine(loadPanelRoutine); //Start fetch
            isLoaded = true;
        }
    }

    public override void UnloadPanel()
    {
        if (loadPanelRoutine != null) //Stop old fetch, if any
        {
            game.StopCoroutine(loadPanelRoutine);
            isLoaded = false;
        }
    }

    IEnumerator LoadPanelRoutine()
    {
        // aboutText and aboutLinks are read only after BrandChannel has its metadata.
        while (game.gui.brandChannel.isLoaded == false)
        {
            yield return null;
        }

        SetAboutText(game.gui.brandChannel.channelMetaData.aboutText);

        foreach (LinkContainer linkContainer in game.gui.brandChannel.channelMetaData.aboutLinks)
        {
            AddLink(linkContainer.text, linkContainer.url);
        }
        loadPanelRoutine = null;
    }

    public void SetAboutText(string text)
    {
        aboutText.text = text;
    }

    public void AddLink(string text, string url)
    {
        LinkButton linkButton = Instantiate(linkTemplate, itemHolder);
        linkButton.text.text = text;
        // url is captured per call, so each button opens its own link.
        linkButton.button.onClick.AddListener(delegate { Application.OpenURL(url); });
    }
}

/*
 * Base list item for channel content. It shows a screenshot, title, date, like and play counts,
 * and fades in once its screenshot has loaded. Setup may create a placeholder sibling from the
 * section's dummy template and hides it when the image arrives. Callers call Initialization before
 * Setup, so the screenshot object is ready when LoadImage runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelContentItem : Panel {
    protected Game game;
    private ContentItemsSection section;
    public RemoteImageObject screenshot;

    private ChannelContentItem contentItemDummy;

    public Text title;

    public Text likes;
    public Text plays;
    public Text date;

    public OnClick onClickCallback;
    public delegate void OnClick ();

    public Button button;
    protected bool staysHidden;

    public virtual void Initialization(Game game) {
        this.game = game;
        screenshot.Initialization(game);
        // The click listener is added only if onClickCallback was set before Initialization;
        // setting it afterwards does not reach the button.
        if(button != null && onClickCallback != null) {
            button.onClick.AddListener(delegate {
                onClickCallback();
            });
        }
    }

    public virtual void Setup(string screenshotUrl, ContentItemsSection section, string title, long timestamp = 0, int likes = 0, int plays = 0) {
        this.section = section;
        if(section.channelContentItemDummyTemplate != null) {
            // The placeholder is a sibling under the same parent and stays visible until this
            // item's screenshot callback hides it.
            contentItemDummy = Instantiate(section.channelContentItemDummyTemplate, transform.parent) as ChannelContentItem;
        }

        this.title.text = title;

        if (date != null)
        {
            // Format d.M.yy gives day and month without leading zeros and a two-digit year.
            date.text = Core.UnixTimeStampToDateTime(timestamp).ToString("d.M.yy"); ;
        }

        if(this.likes != null) {
            // Zero or negative counts leave the label empty instead of showing 0 Likes.
            if (likes > 0) {
                this.likes.text = likes+" Likes";
            } else {
                this.likes.text = string.Empty;
            }
        }

        if(this.plays != null) {
            if (plays > 0) {
                this.plays.text = plays+" Plays";
            } else {
                this.plays.text = string.Empty;
            }
        }

        //Start loading icon and image
        screenshot.LoadImage(screenshotUrl, delegate {
            // Subclasses set staysHidden to keep the item invisible after loading.
            if (!staysHidden) FadeIn(1);
            if (contentItemDummy != null) //More items to fetch
            {
                contentItemDummy.Hide();
            }
        });
    }

    public virtual void Unload() {
        Destroy(this.gameObject);
    }
}

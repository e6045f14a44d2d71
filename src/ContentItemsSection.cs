/*
 * Panel that creates channel content items from a template under a holder and tracks them, so they
 * can all be unloaded together.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentItemsSection : Panel {

  public ChannelContentItem channelContentItemTemplate;
  public Transform contentItemsHolder;
  public ChannelContentItem channelContentItemDummyTemplate;
  public List<ChannelContentItem> channelContentItems = new List<ChannelContentItem>();

  public virtual ChannelContentItem AddChannelContentItem() {
    ChannelContentItem channelContentItem = Instantiate(channelContentItemTemplate, contentItemsHolder);
    // The scale is forced back to one after instantiating under the holder.
    channelContentItem.transform.localScale = Vector3.one;
    channelContentItems.Add(channelContentItem);
    return channelContentItem;
  }

  /// <summary>
  /// Unloads every tracked item and then clears the list, so later additions start a fresh list.
  /// </summary>
  public void UnloadContentItems() {
    foreach (ChannelContentItem channeLContentItem in channelContentItems) {
      channeLContentItem.Unload();
    }
    channelContentItems.Clear();
  }
}

/*
 * Fills a row with placeholder slots made from the section's dummy template. The placeholders are
 * hidden one at a time, and they can be moved after the real items so they stay at the end of the
 * row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChannelContentItemsRow : MonoBehaviour {

    private ContentItemsSection section;
    public int itemCount;
    public List<ChannelContentItem> itemSlotDummies = new List<ChannelContentItem>();

    public void Setup(ContentItemsSection section, int slotsAmount)
    {
        this.section = section;
        for(int i = 0; i < slotsAmount; i++)
        {
            ChannelContentItem channelContentItem = Instantiate(section.channelContentItemDummyTemplate, transform) as ChannelContentItem;
            itemSlotDummies.Add(channelContentItem);
        }
    }

    public void RemoveItemSlotDummy()
    {
        foreach (ChannelContentItem itemSlotDummy in itemSlotDummies)
        {
            // Hides only the first dummy whose GameObject is still active; when none is active the
            // call does nothing.
            if (itemSlotDummy.gameObject.activeSelf)
            {
                itemSlotDummy.Hide();
                break;
            }
        }
    }

    public void MoveItemSlotDummiesToEnd()
    {
        foreach (ChannelContentItem itemSlotDummy in itemSlotDummies)
        {
            // Moving each dummy to last in list order keeps their relative order while placing
            // them all after the real items.
            itemSlotDummy.transform.SetAsLastSibling();
        }
    }
}

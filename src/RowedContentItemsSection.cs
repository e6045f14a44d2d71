/*
 * Lays out content items in rows of three: each new item goes into the current row until it holds
 * three, then a fresh row is made from the template. Each row tracks its own itemCount and
 * placeholder slots, which this class updates after every insertion.
 */
using System.Collections.Generic;
using UnityEngine;

public class RowedContentItemsSection : ContentItemsSection
{
    public ChannelContentItemsRow channelContentItemRowTemplate;
    public Transform channelContentRowsHolder;
    public List<ChannelContentItemsRow> channelContentItemRows = new List<ChannelContentItemsRow>();
    /// <summary>
    /// Items per row, and also the slot count given to each new row.
    /// </summary>
    public const int contentItemSlotsAmount = 3;

    ChannelContentItemsRow currentChannelContentItemsRow;

    public override ChannelContentItem AddChannelContentItem()
    {
        // Opens a new row when none exists or the current one is full; for example the fourth item
        // finds itemCount 3 and starts row two.
        if(currentChannelContentItemsRow == null || currentChannelContentItemsRow.itemCount >= contentItemSlotsAmount)
        {
            currentChannelContentItemsRow = AddChannelContentItemRow(contentItemSlotsAmount);
        }

        ChannelContentItem newChannelContentItem = Instantiate(channelContentItemTemplate, currentChannelContentItemsRow.transform);
        newChannelContentItem.transform.localScale = Vector3.one;

        // One placeholder is removed for each real item, and the rest are moved after it so filled
        // slots stay in front.
        currentChannelContentItemsRow.itemCount++;
        currentChannelContentItemsRow.RemoveItemSlotDummy();
        currentChannelContentItemsRow.MoveItemSlotDummiesToEnd();

        // Items are also kept in the inherited flat list, not only in their rows.
        channelContentItems.Add(newChannelContentItem);
       
        return newChannelContentItem;
    }

    public ChannelContentItemsRow AddChannelContentItemRow(int slots)
    {
        ChannelContentItemsRow newChannelContentItemRow = Instantiate(channelContentItemRowTemplate, channelContentRowsHolder);
        newChannelContentItemRow.transform.localScale = Vector3.one;
        newChannelContentItemRow.Setup(this, slots);

        channelContentItemRows.Add(newChannelContentItemRow);

        return newChannelContentItemRow;
    }
}

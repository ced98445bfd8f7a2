/*
 * Input and result for SelectBidPopup: the bids to disable, a last-player flag, and the callback
 * that receives the chosen Bid.
 */
using System.Collections.Generic;

public class SelectBidPopupData
{
    /// <summary>
    /// Filled in by the popup only when OnSelectBid is set.
    /// </summary>
    public Bid Bid;
    public SelectBidPopupResultEvent OnSelectBid;
    public bool IsLastPlayer;
    public List<Bid> SelectedBidList;

    public SelectBidPopupData(SelectBidPopupResultEvent onSelectBid, bool isLastPlayer, List<Bid> selectedBidList)
    {
        OnSelectBid = onSelectBid;
        IsLastPlayer = isLastPlayer;
        SelectedBidList = selectedBidList;
    }

    public delegate void SelectBidPopupResultEvent(SelectBidPopupData popupData);
}

/*
 * Lets the player pick a bid from one of two button sets, chosen from the saved game type each
 * time the popup shows. OnSetData stores SelectBidPopupData. OnShow then picks the set, disables
 * bids found in SelectedBidList and wires listeners on the buttons still enabled. OnHide removes
 * those listeners. Picking a bid hides the popup, writes the bid into the data and invokes
 * OnSelectBid.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using valvador.ui.popup;

public class SelectBidPopup : NPopup
{
    public SelectBidPopupButtons Buttons_Batak;
    public SelectBidPopupButtons Buttons_Ihale;
    SelectBidPopupButtons _buttons;
    public Text TxtPass;
    SelectBidPopupData _popupData;
    /// <summary>
    /// Each button's lambda is kept so that exact delegate can be removed later. RemoveListener
    /// only matches the same instance.
    /// </summary>
    readonly Dictionary<SelectBidPopupButton, UnityAction> _bidListeners = new Dictionary<SelectBidPopupButton, UnityAction>();

    protected override void OnShow()
    {
        Buttons_Batak.gameObject.SetActive(false);
        Buttons_Ihale.gameObject.SetActive(false);

        var gameType = DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.GameType;
        // The Batak game type id selects Buttons_Batak, and any other id selects Buttons_Ihale.
        _buttons = gameType.Id == GameTypeId.Batak.ToInt() ? Buttons_Batak : Buttons_Ihale;
        _buttons.gameObject.SetActive(true);

        SetDisableSelectedBidButtons();
        AddEvents();
    }

    void SetDisableSelectedBidButtons()
    {
        // A null list leaves every button's disabled state as the last showing left it.
        if (_popupData.SelectedBidList == null)
        {
            return;
        }

        // Buttons are all re-enabled before the listed bids are disabled, so a bid disabled last
        // time becomes available again unless it is still listed.
        foreach (var btnBid in _buttons.ButtonList)
        {
            btnBid.SetDisable(false);
        }

        foreach (var selectedBid in _popupData.SelectedBidList)
        {
            var btnDisable = _buttons.ButtonList.Find(x => x.Bid == selectedBid);
            if (btnDisable != null)
            {
                btnDisable.SetDisable(true);
            }
        }
    }

    protected override void OnHide()
    {
        RemoveEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        _popupData = data as SelectBidPopupData;

        TxtPass.text = TranslationManager.Instance.GetText("btn_pass");
    }

    void OnBtnBidClick(Bid bid)
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);

        if (_popupData.OnSelectBid != null)
        {
            // Bid is written only when a callback exists to receive it.
            _popupData.Bid = bid;
            _popupData.OnSelectBid.Invoke(_popupData);
        }
    }

    void AddEvents()
    {
        foreach (var btnBid in _buttons.ButtonList)
        {
            // Disabled buttons get no listener, so clicking them cannot submit a bid.
            if (btnBid.Disable)
            {
                continue;
            }

            var button = btnBid;
            // Each lambda captures its own button and passes that button's Bid.
            UnityAction listener = () => { OnBtnBidClick(button.Bid); };
            button.Btn.onClick.AddListener(listener);
            _bidListeners[button] = listener;
        }
    }

    void RemoveEvents()
    {
        foreach (var btnBid in _buttons.ButtonList)
        {
            UnityAction listener;
            // Buttons skipped in AddEvents have no entry here and are passed over.
            if (!_bidListeners.TryGetValue(btnBid, out listener))
            {
                continue;
            }

            btnBid.Btn.onClick.RemoveListener(listener);
            _bidListeners.Remove(btnBid);
        }
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}

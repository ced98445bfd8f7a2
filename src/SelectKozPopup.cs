/*
 * Asks the player to pick a CardType (Spade, Heart, Diamond or Club) with four buttons wired once
 * on awake. Each handler passes its CardType to SelectKoz. SelectKoz plays a click, hides the
 * popup, stores the choice in Koz and calls OnSelectKoz. OnSetData must run before any click,
 * because SelectKoz reads _popupData.
 */
using UnityEngine.UI;
using valvador.ui.popup;

public class SelectKozPopup : NPopup
{
    public Button BtnSpade;
    public Button BtnHeart;
    public Button BtnDiamond;
    public Button BtnClub;
    SelectKozPopupData _popupData;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        _popupData = data as SelectKozPopupData;
    }

    void OnBtnSpadeClick()
    {
        SelectKoz(CardType.Spade);
    }

    void OnBtnHeartClick()
    {
        SelectKoz(CardType.Heart);
    }

    void OnBtnDiamondClick()
    {
        SelectKoz(CardType.Diamond);
    }

    void OnBtnClubClick()
    {
        SelectKoz(CardType.Club);
    }

    void SelectKoz(CardType cardType)
    {        
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
        if (_popupData.OnSelectKoz != null)
        {
            // Koz is written only when a callback exists. Without one, the choice is not stored.
            _popupData.Koz = cardType;
            _popupData.OnSelectKoz.Invoke(_popupData);
        }
    }

    void AddEvents()
    {
        BtnSpade.onClick.AddListener(OnBtnSpadeClick);
        BtnHeart.onClick.AddListener(OnBtnHeartClick);
        BtnDiamond.onClick.AddListener(OnBtnDiamondClick);
        BtnClub.onClick.AddListener(OnBtnClubClick);
    }

    void RemoveEvents()
    {
        BtnSpade.onClick.RemoveListener(OnBtnSpadeClick);
        BtnHeart.onClick.RemoveListener(OnBtnHeartClick);
        BtnDiamond.onClick.RemoveListener(OnBtnDiamondClick);
        BtnClub.onClick.RemoveListener(OnBtnClubClick);
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}

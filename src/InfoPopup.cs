/*
 * Shows a message with OK and close buttons. InfoPopupData carries the text and an optional OK
 * callback.
 */
using UnityEngine.UI;
using valvador.ui.popup;

public class InfoPopup : NPopup
{
    public Text TxtMessage;
    public Button BtnOk;
    public Button BtnClose;
    public Text TxtBtnOk;
    InfoPopupData _popupData;

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        _popupData = data as InfoPopupData;
        TxtMessage.text = _popupData.Message;
        // The message comes from the caller as given, while the button label is translated.
        TxtBtnOk.text = TranslationManager.Instance.GetText("btn_ok");
    }

    void OnBtnOkClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
        if (_popupData.OnInfoOk != null)
        {
            _popupData.OnInfoOk.Invoke(_popupData);
        }
    }

    /// <summary>
    /// Close only hides the popup and never runs OnInfoOk, so a dismissal triggers no caller code.
    /// </summary>
    void OnBtnCloseClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString(), 0f);
        PopupManager.Instance.Hide(this);
    }

    void AddEvents()
    {
        BtnOk.onClick.AddListener(OnBtnOkClick);
        BtnClose.onClick.AddListener(OnBtnCloseClick);
    }

    void RemoveEvents()
    {
        BtnOk.onClick.RemoveListener(OnBtnOkClick);
        BtnClose.onClick.RemoveListener(OnBtnCloseClick);
    }

    void OnDestroy()
    {
        RemoveEvents();
    }
}

/// <summary>
/// Holds the message and callback for InfoPopup. OnInfoOk may stay null, as with the one-argument
/// constructor, and is then skipped.
/// </summary>
public class InfoPopupData
{
    public string Message;
    public InfoPopupResultEvent OnInfoOk;
    public InfoPopupData() { }
    public InfoPopupData(string message) { Message = message; }
    public InfoPopupData(string message, InfoPopupResultEvent onInfoOk) { Message = message; OnInfoOk = onInfoOk; }
    /// <summary>
    /// Receives the same data object the popup was shown with.
    /// </summary>
    public delegate void InfoPopupResultEvent(InfoPopupData popupData);
}

/*
 * A general confirm popup driven by a ConfirmPopupData. OnSetData copies its header sprite path,
 * message and button labels into the UI. OK and Cancel hide the popup and then invoke the matching
 * callback, if set, passing back the same data object so the caller can read its Data payload.
 * Close only hides the popup and calls neither callback.
 */
using valvador.assets;
using valvador.ui.popup;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPopup : NPopup
{
	public Image ImgHeader;
	public Text TxtMessage;

	public Button BtnOk;
	public Button BtnCancel;
	public Button BtnClose;

	public Text TxtOk;
	public Text TxtCancel;

	private ConfirmPopupData _popupData;

	public ConfirmPopup() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		AddEvents();
	}
	protected override void OnSetData(object data)
	{
		base.OnSetData(data);

		// The data is kept for the button handlers, which run later and need its callbacks.
		_popupData = data as ConfirmPopupData;

		// The header image is loaded through NAsset from the path in the data. For example,
		// SocialManager's sign-in prompt passes SpritePaths.ICON_QUESTION_BROWN.
		ImgHeader.sprite = NAsset.GetSpriteFromPath(_popupData.ImgHeaderPath);
		TxtMessage.text = _popupData.Message;

		TxtOk.text = _popupData.BtnOkText;
		TxtCancel.text = _popupData.BtnCancelText;
	}

	private void OnBtnOkClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
		if (_popupData.OnConfirmOk != null)
		{
			_popupData.OnConfirmOk(_popupData);
		}
	}
	private void OnBtnCancelClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
		if (_popupData.OnConfirmCancel != null)
		{
			_popupData.OnConfirmCancel(_popupData);
		}
	}

	private void OnBtnCloseClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
	}

	private void AddEvents()
	{
		BtnOk.onClick.AddListener(OnBtnOkClick);
		BtnCancel.onClick.AddListener(OnBtnCancelClick);
		BtnClose.onClick.AddListener(OnBtnCloseClick);
	}
	private void RemoveEvents()
	{
		BtnOk.onClick.RemoveListener(OnBtnOkClick);
		BtnCancel.onClick.RemoveListener(OnBtnCancelClick);
		BtnClose.onClick.RemoveListener(OnBtnCloseClick);
	}

	private void OnDestroy()
	{
		RemoveEvents();
	}
}

/*
 * Shows a popup for picking an avatar from the allied avatar list, with the user's current avatar
 * preselected. OnSetData fills the carousel from the avatar data manager and marks the current
 * choice, and the carousel updates the selection as items are clicked. OK passes the selected
 * avatar to the caller's OnConfirmOk, Cancel calls OnConfirmCancel with no avatar, and Close only
 * hides the popup. Button listeners are added on awake and removed on destroy.
 */
using valvador.ui.popup;
using valvador.util;
using UnityEngine;
using UnityEngine.UI;

public class AvatarSelectPopup : NPopup
{
	public Button BtnOk;
	public Button BtnCancel;
	public Button BtnClose;

	public Text TxtBtnOk;
	public Text TxtBtnCancel;

	public AvatarSelectPopupCarousel AvatarCarousel;

	private AvatarSelectPopupData _popupData;

	public AvatarSelectPopup() : base()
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

		_popupData = data as AvatarSelectPopupData;

		// Only avatars of AvatarType.Allied are offered.
		var dataList = DataManagers.Instance.AvatarDataManager.GetAvatarDataList(AvatarType.Allied.ToInt());
		// An empty list clears any items left from an earlier showing and returns before the
		// carousel is built or a selection is made.
		if (dataList.Count == 0)
		{
			AvatarCarousel.Clear();
			return;
		}

		// SetData must come before Init, because Init builds the items from the list that SetData
		// stores.
		AvatarCarousel.SetData(dataList);
		AvatarCarousel.Init();

		AvatarData initialAvatarData = DataManagers.Instance.AvatarDataManager.UserDataCollection.UserAvatarData.AvatarData;
		// GetItem returns null when the saved avatar is not in the list, and OnSelectItem then
		// just unmarks every item.
		AvatarSelectPopupCarouselItem item = AvatarCarousel.GetItem(initialAvatarData);
		AvatarCarousel.OnSelectItem(item);

		TxtBtnOk.text = TranslationManager.Instance.GetText("btn_ok");
		TxtBtnCancel.text = TranslationManager.Instance.GetText("btn_cancel");
	}

	private void OnBtnOkClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
		// The callback is skipped when no item is selected, and the popup is already hidden by the
		// time it runs.
		if (_popupData.OnConfirmOk != null && AvatarCarousel.SelectedItem != null)
		{
			AvatarSelectPopupCarouselItem selectedItem = AvatarCarousel.SelectedItem as AvatarSelectPopupCarouselItem;
			_popupData.OnConfirmOk(_popupData,selectedItem.AvatarData);
		}
	}
	private void OnBtnCancelClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
		PopupManager.Instance.Hide(this);
		if (_popupData.OnConfirmCancel != null)
		{
			_popupData.OnConfirmCancel(_popupData,null);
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

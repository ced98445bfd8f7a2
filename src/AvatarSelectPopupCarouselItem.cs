/*
 * One avatar tile in the picker carousel. SetData stores the avatar and loads its sprite from the
 * avatars sprite folder by SpriteName, and SetSelected toggles the ImgSelected overlay. A click
 * plays the button sound and then raises the base item-select event that the carousel listens to.
 */
using valvador.assets;
using valvador.ui.controls.carousel;
using UnityEngine;
using UnityEngine.UI;

public class AvatarSelectPopupCarouselItem : NCarouselItem
{
	private AvatarData _avatarData;
	public AvatarData AvatarData
	{
		get
		{
			return _avatarData;
		}
	}

	public Button BtnAvatar;
	public Image ImgAvatar;
	public Image ImgSelected;

	protected override void OnAwake()
	{
		base.OnAwake();
		AddEvents();
	}

	public void SetData(AvatarData avatarData)
	{
		_avatarData = avatarData;

		string spritePath = "sprites\\avatars\\" + _avatarData.SpriteName;
		ImgAvatar.sprite = NAsset.GetSpriteFromPath(spritePath);
	}

	public void SetSelected(bool value)
	{
		ImgSelected.gameObject.SetActive(value);
	}

	private void OnBtnAvatarClick()
	{
		SoundManager.Instance.Play(SoundName.ButtonClick.ToString());

		OnItemSelect(this);
	}

	private void AddEvents()
	{
		BtnAvatar.onClick.AddListener(OnBtnAvatarClick);
	}
	private void RemoveEvents()
	{
		BtnAvatar.onClick.RemoveListener(OnBtnAvatarClick);
	}

	private void OnDestroy()
	{
		RemoveEvents();
	}
}

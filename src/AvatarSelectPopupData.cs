/// <summary>
/// Carries the avatar picker's result callbacks. Each callback receives this object and the chosen
/// avatar, which is null on cancel. OnConfirmCancel defaults to null.
/// </summary>
public class AvatarSelectPopupData
{
	public delegate void AvatarSelectPopupResultEvent(AvatarSelectPopupData popupData, AvatarData avatarData);

	public AvatarSelectPopupResultEvent OnConfirmOk;
	public AvatarSelectPopupResultEvent OnConfirmCancel;

	public AvatarSelectPopupData() : base()
	{
	}

	public AvatarSelectPopupData(AvatarSelectPopupResultEvent onConfirmOk, AvatarSelectPopupResultEvent onConfirmCancel = null)
	{
		OnConfirmOk = onConfirmOk;
		OnConfirmCancel = onConfirmCancel;
	}
}

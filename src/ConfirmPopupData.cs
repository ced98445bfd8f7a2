/// <summary>
/// Holds the settings for one ConfirmPopup showing: header sprite path, message, button labels, a
/// caller-owned Data object returned untouched through the callbacks, and the OK and Cancel
/// callbacks. The two-callback constructor leaves the header path, message and labels null. The
/// full constructor sets every field, and both of its callbacks are optional.
/// </summary>
public class ConfirmPopupData
{
	public delegate void ConfirmPopupResultEvent(ConfirmPopupData popupData);

	public string ImgHeaderPath;
	public string Message;
	public object Data;

	public string BtnOkText;
	public string BtnCancelText;

	public ConfirmPopupResultEvent OnConfirmOk;
	public ConfirmPopupResultEvent OnConfirmCancel;

	public ConfirmPopupData() : base()
	{
	}

	public ConfirmPopupData(ConfirmPopupResultEvent onConfirmOk, ConfirmPopupResultEvent onConfirmCancel = null)
	{
		OnConfirmOk = onConfirmOk;
		OnConfirmCancel = onConfirmCancel;
	}

	public ConfirmPopupData (string imgHeaderPath,string message,object data,string btnOkText, string btnCancelText, ConfirmPopupResultEvent onConfirmOk = null, ConfirmPopupResultEvent onConfirmCancel = null)
	{
		ImgHeaderPath = imgHeaderPath;
		Message = message;
		Data = data;

		BtnOkText = btnOkText;
		BtnCancelText = btnCancelText;

		OnConfirmOk = onConfirmOk;
		OnConfirmCancel = onConfirmCancel;
	}
}

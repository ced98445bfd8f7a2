/*
 * Looks up translated UI text and is reached through a static Instance set on awake. GetText reads
 * the user's current language id on each call, fetches the record for the keyword, and returns the
 * text whose LanguageId matches. A language change therefore applies to the next lookup, with no
 * cache to clear.
 */
using valvador.managers;
using UnityEngine;

public class TranslationManager : NManager
{
	private static TranslationManager _instance = null;

	public static TranslationManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public TranslationManager() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this;
	}

	public string GetText(string keyword)
	{
		int languageId = DataManagers.Instance.SettingsDataManager.UserDataCollection.AppSettingData.LanguageId;

		TranslationData translationData = DataManagers.Instance.TranslationDataManager.GetTranslationData(keyword);
		TranslationTextData translationTextData = translationData.TextDataList.Find(x => x.LanguageId == languageId);
		return translationTextData.Text;
	}
}

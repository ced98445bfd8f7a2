/*
 * Stores the user's language choice. SetUserLanguage writes the id into the settings data, saves
 * it, and only then raises OnChangeLanguageEvent. Listeners that call TranslationManager.GetText
 * therefore already get the new language.
 */
using valvador.managers;
using valvador.util;
using UnityEngine;

public class SettingsManager : NManager
{
	private static SettingsManager _instance = null;

	public static SettingsManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public SettingsChangeUserLanguageEvent OnChangeLanguageEvent;

	public SettingsManager() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this;
	}

	public void SetUserLanguage(LanguageId languageId)
	{
		DataManagers.Instance.SettingsDataManager.UserDataCollection.AppSettingData.LanguageId = languageId.ToInt();

		DataManagers.Instance.SettingsDataManager.Save();

		if(OnChangeLanguageEvent != null) OnChangeLanguageEvent(languageId);
	}
}

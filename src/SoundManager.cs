/*
 * Plays game sounds through the shared sound manager base and is reached by a static Instance. It
 * answers the base class's OnAllowPlay check with the user's SoundOn setting, which is read fresh
 * on every call.
 */
using valvador.managers.sound;
using UnityEngine;

public class SoundManager : NSoundManager
{
	private static SoundManager _instance = null;

	public static SoundManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public SoundManager() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this;
	}

	protected override bool OnAllowPlay()
	{
		bool sound = DataManagers.Instance.SettingsDataManager.UserDataCollection.AppSettingData.SoundOn;
		return sound;
	}
}

/*
 * Loads scenes by name and is reached through a static Instance set on awake. Going to the Start
 * scene hides the banner ad first, while the Init and Game scenes leave ads alone.
 */
using valvador.managers.scene;
using UnityEngine;

public class SceneManager : NSceneManager
{
	private static SceneManager _instance = null;

	public static SceneManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public SceneManager() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this;
	}

	public void LoadInit()
	{
		LoadScene(SceneNames.Init.ToString());
	}

	public void LoadStart()
	{
		GoogleAdManager.Instance.HideBanner();

		LoadScene(SceneNames.Start.ToString());
	}

	public void LoadGame()
	{
		LoadScene(SceneNames.Game.ToString());
	}
}

/*
 * Supplies theme sprites for the board and the cards. Init subscribes to theme selection, keeps
 * the user's theme data, loads one sprite per card keyed by its card name, and fills the two board
 * sprites. GetBoardSprite and GetCardSprite then read from these caches. Selecting another theme
 * swaps the theme data and reloads only the board sprites, so the card sprites stay as first
 * loaded.
 */
using valvador.assets;
using valvador.managers;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThemeManager : NManager
{
	private static ThemeManager _instance = null;

	public static ThemeManager Instance
	{
		get
		{
			return _instance;
		}
	}

	private Dictionary<ThemeBoardSprite, Sprite> _themeBoardSprites;
	private Dictionary<string, Sprite> _themeCardSprites;
	private UserThemeData _userThemeData;
	public UserThemeData UserThemeData
	{
		get
		{
			return _userThemeData;
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this;
	}

	public void Init()
	{
		AddEvents();


		_userThemeData = DataManagers.Instance.ThemeDataManager.UserDataCollection.UserThemeData;

		_themeBoardSprites = new Dictionary<ThemeBoardSprite, Sprite>();
		// Both keys exist from the start, so UpdateSprites can assign them and GetBoardSprite
		// finds them.
		_themeBoardSprites.Add(ThemeBoardSprite.CardBg, null);
		_themeBoardSprites.Add(ThemeBoardSprite.Bg, null);

		_themeCardSprites = new Dictionary<string, Sprite>();
		var dataList = DataManagers.Instance.CardDataManager.DataCollection.DataList;
		foreach(CardData cardData in dataList)
		{
			string spriteName = Card.GetCardName((CardType) cardData.Type,cardData.Id);
			string spritePath = Card.GetSpritePath((CardType)cardData.Type, cardData.Id);
			// Assigning through the indexer lets a repeated card name replace the earlier sprite
			// instead of throwing, as Add would.
			_themeCardSprites[spriteName] = NAsset.GetSpriteFromPath(spritePath);
		}

		UpdateSprites();
	}

	public Sprite GetBoardSprite(ThemeBoardSprite sprite)
	{
		// The indexer throws KeyNotFoundException for an unknown key, and both dictionaries stay
		// null until Init runs.
		return _themeBoardSprites[sprite];
	}
	public Sprite GetCardSprite(string cardName)
	{
		return _themeCardSprites[cardName];
	}

	private void UpdateSprites()
	{
		string cardSpritePath = "sprites\\_themes\\cards\\" + _userThemeData.ThemeData.CardSpriteName;
		string boardBgSpritePath = "sprites\\_themes\\common\\board_bg_default";


		_themeBoardSprites[ThemeBoardSprite.CardBg] =NAsset.GetSpriteFromPath (cardSpritePath);
		_themeBoardSprites[ThemeBoardSprite.Bg] =NAsset.GetSpriteFromPath (boardBgSpritePath);
	}

	private void OnThemeSelect(UserThemeData userThemeData)
	{
		_userThemeData = userThemeData;
		UpdateSprites();
	}

	private void AddEvents()
	{
		DataManagers.Instance.ThemeDataManager.OnThemeSelect += OnThemeSelect;
	}
	private void RemoveEvents()
	{
		DataManagers.Instance.ThemeDataManager.OnThemeSelect -= OnThemeSelect;
	}

	private void OnDestroy()
	{
		RemoveEvents();
	}
}

/*
 * One player's row in the game-end results. Setters fill in the name, turn score, total score and
 * avatar, and SetIsWon toggles both winner backgrounds together. The name goes through
 * TranslationManager, so it must be a translation key.
 */
using UnityEngine;
using UnityEngine.UI;

using valvador.assets;
using valvador.util;

public class GameEndPopupPlayerResultItem : MonoBehaviour
{
	public Text TxtName;
	public Text TxtTurnScore;
	public Text TxtTotalScore;
	public Image ImgAvatar;
	public Image BgWon;
	public Image BgWonAvatar;



	public GameEndPopupPlayerResultItem()
	{
	}

	public void SetName(string name)
	{
		TxtName.text = TranslationManager.Instance.GetText(name);
	}
	public void SetTurnScore(int value)
	{
		// Only positive values get the plus sign and the first tint, so 5 shows as "+5". Zero and
		// negative values use the second tint, so 0 shows as "0" and -3 as "-3".
		if(value > 0)
		{
			TxtTurnScore.color = NColor.RGBToColor(84, 234, 132, 255);
			 TxtTurnScore.text = "+" + value.ToString();
		}
		else
		{
			TxtTurnScore.color = NColor.RGBToColor(255, 85, 85, 255);
			TxtTurnScore.text = value.ToString();
		}
	}
	public void SetTotalScore(int value)
	{
		TxtTotalScore.text = value.ToString();
	}
	public void SetAvatar(string avatarSpriteName)
	{
		string spritePath = "sprites\\avatars\\" + avatarSpriteName;
		ImgAvatar.sprite =NAsset.GetSpriteFromPath(spritePath);
	}

	public void SetIsWon(bool value)
	{
		BgWon.gameObject.SetActive(value);
		BgWonAvatar.gameObject.SetActive(value);
	}
}

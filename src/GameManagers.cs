/*
 * Turns on one of the two game manager objects when the scene wakes: the one whose game type
 * matches the saved GameTypeId.
 */
using UnityEngine;
using valvador.core;

public class GameManagers : NBehaviour
{
    public BatakGameManager BatakGameManager;
    public IhaleGameManager IhaleGameManager;

    protected override void OnAwake()
    {
        base.OnAwake();

        // Both start disabled, so an id that matches neither mode leaves both off.
        BatakGameManager.gameObject.SetActive(false);
        IhaleGameManager.gameObject.SetActive(false);

        var userGameSettingData = DataManagers.Instance.SettingsDataManager.GetUserGameSettingData();

        if (userGameSettingData.GameTypeId == (int)GameTypeId.Batak)
        {
            BatakGameManager.gameObject.SetActive(true);
        }
        else if (userGameSettingData.GameTypeId == (int)GameTypeId.Ihale)
        {
            IhaleGameManager.gameObject.SetActive(true);
        }
    }
}

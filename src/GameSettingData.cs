/*
 * Static game settings read from XML, including rate entries and game types.
 */
using System.Collections.Generic;

public class GameSettingData
{
    public List<GameRateData> GameRateDataList;
    public bool Rated;
    public int GameCount;
    public List<GameType> GameTypeList;
    public bool HasUpper;
}

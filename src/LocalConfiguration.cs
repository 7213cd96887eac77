using System.Collections.Generic;

/// <summary>
/// The player's save: currencies, the current land, and per land id its data and its coins.
/// </summary>
public class LocalConfiguration
{
    public int Diamond;
    public int Gold;
    public int CurLandIndex;
    public Dictionary<int, LocalConfigurationLand> LandList = new Dictionary<int, LocalConfigurationLand>();
    public Dictionary<int, LandCoin> LandCoinList = new Dictionary<int, LandCoin>();
}

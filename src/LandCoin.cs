/// <summary>
/// A land's entry in the save's LandCoinList.
/// </summary>
public class LandCoin
{
    public LandMoney Landmoney = new LandMoney();
}

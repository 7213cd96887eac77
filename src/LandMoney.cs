/// <summary>
/// A land's coins since its last rebirth: BuildCoin to spend, AllCoin earned in all, and
/// AngelCoin, the angels a rebirth would give (one for every 10000 coins earned).
/// </summary>
public class LandMoney
{
    public BigInt BuildCoin;
    public BigInt AllCoin;
    public string AngelCoin = "0";
}

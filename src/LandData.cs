using System.Collections.Generic;

/// <summary>
/// A land's earning data: base earnings per second (Earn), the price multiplier UnlockingPrice,
/// the angels kept over rebirths (AngelcoinNub) with their bonus percent each (Angelmod), the
/// main building level and the active buffs.
/// </summary>
public class LandData
{
    public string Earn = "0";
    public int UnlockingPrice = 1;
    public int Angelmod;
    public string AngelcoinNub = "0";
    public int MainLv = 1;
    public List<BufItem> Buflist = new List<BufItem>();
}

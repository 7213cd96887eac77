/// <summary>
/// A timed buff on a land. Times are in 1/100 s: GameManager adds the elapsed game time to
/// HaveRunTime each frame and removes the buff once it reaches TotalTime. BufIndex 1 multiplies the
/// land's earnings by BufUpClinet.
/// </summary>
public class BufItem
{
    public int BufIndex;
    public int TotalTime;
    public int BufType;
    public int BufLv;
    public int HaveRunTime;
    public int BufUpClinet;
    public int AddTime;

    public BufItem(int bufIndex, int totalTime, int bufType, int bufLv, int haveRunTime, int bufUpClinet, int addTime)
    {
        BufIndex = bufIndex;
        TotalTime = totalTime;
        BufType = bufType;
        BufLv = bufLv;
        HaveRunTime = haveRunTime;
        BufUpClinet = bufUpClinet;
        AddTime = addTime;
    }
}

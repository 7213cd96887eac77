/// <summary>
/// A timed buff on a land. Times are in 1/100 s: GameManager adds the elapsed game time to
/// HaveRunTime each frame and removes the buff once it reaches TotalTime. BufIndex 1 multiplies the
/// land's earnings by BufUpClient.
/// </summary>
public class BufItem
{
    public int BufIndex;
    public int TotalTime;
    public int BufType;
    public int BufLv;
    public int HaveRunTime;
    public int BufUpClient;
    public int AddTime;

    public BufItem(int bufIndex, int totalTime, int bufType, int bufLv, int haveRunTime, int bufUpClient, int addTime)
    {
        BufIndex = bufIndex;
        TotalTime = totalTime;
        BufType = bufType;
        BufLv = bufLv;
        HaveRunTime = haveRunTime;
        BufUpClient = bufUpClient;
        AddTime = addTime;
    }
}

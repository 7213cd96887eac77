using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void Probe()
    {
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Scene.New();
        System.Console.WriteLine("new " + sw.ElapsedMilliseconds);
        for (int i = 0; i < 20; i++) { Engine.Run(1); System.Console.WriteLine(i + " " + AdMgr.Instance.IsRewardVideoAdLoaded + " " + sw.ElapsedMilliseconds); }
        System.Console.WriteLine(string.Join("\n", Engine.Logged));
    }
}

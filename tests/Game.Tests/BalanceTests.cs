/*
 * Checks that the Balance scene, given a yacht index and a maximum acceleration and then
 * refreshed, names the yacht and reports its top speed and the point counts of its awesome, late
 * and wave graphs.
 */
using Xunit;

[Collection("Engine")]
public class BalanceTests
{
    [Fact]
    public void RefreshSimulatesAwesomeAndLateRunsOfTheChosenYacht()
    {
        Kit.Boot("Balance");
        Kit.Run("set Canvas/Yacht 1", "set Canvas/MaxAcceleration 0.5", "click Canvas/Refresh", "wait 0.1");
        string screen = Kit.Screen();
        Assert.Contains("Canvas/Yacht/Label = Gull", screen);
        Assert.Contains("Canvas/MaxSpeed/Value = 62.0", screen);
        Assert.Contains("Canvas/SpeedGraph/Awesome = 93 points, last at 46.5 s", screen);
        Assert.Contains("Canvas/SpeedGraph/Late = 99 points, last at 49.5 s", screen);
        Assert.Contains("Canvas/SpeedGraph/Waves = 4 points", screen);
    }
}

using BlockEditor2.Model;
using Xunit;

public class MonitorDataTests
{
    [Fact]
    public void PinsReadTheirOwnWordAndAnyBitOfTheirMask()
    {
        var data = new MonitorData();
        data.PinsConfigs.Add(new PinsConfig { Type = PinsConfig.PinTypes.Input, Mask = 0x1 });
        data.PinsConfigs.Add(new PinsConfig { Type = PinsConfig.PinTypes.Input, Mask = 0x6 });
        data.PinsConfigs.Add(new PinsConfig { Type = PinsConfig.PinTypes.Output, Mask = 0x1 });
        data.PinsConfigs.Add(new PinsConfig { Type = PinsConfig.PinTypes.Output, Mask = 0x30 });

        // Inputs test SignalInData and outputs test SignalOutData, and a pin is on if any of its
        // mask bits is set. So 0x4 & 0x6 and 0x1 & 0x1 are on, while 0x4 & 0x1 and 0x1 & 0x30 are
        // off.
        data.SignalInData = 0x4;
        data.SignalOutData = 0x1;
        Assert.Equal(new[] { false, true, true, false }, data.GetPinState());
    }
}

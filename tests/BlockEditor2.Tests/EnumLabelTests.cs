using System;
using System.Linq;
using System.Reflection;
using BlockEditor2.Attributes;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using Xunit;

public class EnumLabelTests
{
    enum Plain { Unlabelled }

    [Fact]
    public void LabelsComeFromTheResourcesAndUnlabelledValuesGiveTheirName()
    {
        Assert.Equal(Resources.CompareTargetInputSignal, EnumDisplayNameAttribute.GetLabel(CompareTargets.InputSignal));
        Assert.Equal(">", EnumDisplayNameAttribute.GetLabel(CompareOperators.Greater));
        Assert.Equal("Unlabelled", EnumDisplayNameAttribute.GetLabel(Plain.Unlabelled));
        Assert.Equal("7", EnumDisplayNameAttribute.GetLabel((Directions)7));
    }

    [Fact]
    public void EveryProjectEnumMemberHasAResourceLabel()
    {
        var enums = new[] { typeof(RunTypes), typeof(Speeds), typeof(AccelerationTimes),
            typeof(DecelerationTimes), typeof(PressureTimes), typeof(DepressureTimes), typeof(TimeUints),
            typeof(Directions), typeof(HomingMethods), typeof(StopModes), typeof(PinStates),
            typeof(MonitorSettings), typeof(ConditionTypes), typeof(SelfLosicals),
            typeof(PreviousLosicalOperations), typeof(BlockCountsTo8), typeof(BlockCountsTo15),
            typeof(AnalogInputs), typeof(EntryDestinations), typeof(CompareTargets), typeof(CompareOperators),
            typeof(CompareOperators73h), typeof(SignalSettings) };
        var fields = enums.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).ToList();
        Assert.Equal(159, fields.Count);
        foreach (var field in fields)
        {
            Assert.False(string.IsNullOrEmpty(field.GetCustomAttribute<EnumDisplayNameAttribute>()?.Label), field.DeclaringType.Name + "." + field.Name);
        }
    }

    [Fact]
    public void ChoicesLandInTheBlockBitsTheyAreReadFrom()
    {
        var block = new Block();
        foreach (SignalSettings setting in Enum.GetValues(typeof(SignalSettings)))
        {
            block.Arg7_Byte1_Bit3_and_Byte3_Bit3 = Convert.ToUInt32(setting);
            Assert.Equal(setting, (SignalSettings)block.Arg7_Byte1_Bit3_and_Byte3_Bit3);
        }
        foreach (CompareOperators op in Enum.GetValues(typeof(CompareOperators)))
        {
            block.Code = (byte)op;
            Assert.Equal(op, (CompareOperators)block.Code);
        }
        block.Arg1 = (byte)CompareTargets.OutputSignal;
        Assert.Equal(8, block.Arg1);
    }
}

using System.Collections.Generic;
using BlockEditor2.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// These tests set BlockEditorManager.Instance fields that ManagerTests also uses, so parallel runs
/// are disabled above.
/// </summary>
public class ParamsTests
{
    static ParametersConfig Config(int assort, int no)
    {
        return new ParametersConfig { Assort = assort, No = no, ParameterType = ParametersConfig.ValueTypes.INT };
    }

    [Fact]
    public void KeysPackAssortAndNumber()
    {
        var p = new Params();
        p.SetValue(56, 3, 7);
        p.SetValue(56, 3, 8);
        // The key is assort * 256 + number, so 56 * 256 + 3 = 14339. The second SetValue
        // overwrites the first.
        Assert.Equal(8u, p.ParamsDic[14339]);
        Assert.Equal(8u, p.GetValue(56, 3));
        // A missing key reads as 0.
        Assert.Equal(0u, p.GetValue(56, 4));
    }

    [Fact]
    public void BlocksRoundTripThroughTheDictionary()
    {
        BlockEditorManager.Instance.BlockCount = 130;
        var p = new Params();
        p.SetValue(57, 12, 0x02100000);
        p.SetValue(57, 13, 10000);
        p.SetValue(3, 39, 27888);

        p.DicToBlocks();
        Assert.Equal(130, p.Blocks.Count);
        Assert.Equal(70, p.Blocks[70].Index);
        // Each assort holds 64 blocks of two numbers each. Block 70 is assort 57, number 2 * 6 =
        // 12, key 14604.
        Assert.Equal(0x02100000u, p.Blocks[70].First);
        Assert.Equal(10000u, p.Blocks[70].Second);
        Assert.Equal(0u, p.Blocks[69].Second);

        p.Blocks[129].First = 0x07000000;
        p.Blocks[129].Second = 250;
        p.BlocksToDic();
        Assert.Equal(0x07000000u, p.ParamsDic[58 * 256 + 2]);
        Assert.Equal(250u, p.ParamsDic[58 * 256 + 3]);
        Assert.Equal(0x02100000u, p.ParamsDic[14604]);
        Assert.Equal(27888u, p.ParamsDic[3 * 256 + 39]);
        // Every block writes both of its words, zeros included. That gives 130 * 2 = 260 keys,
        // plus the 3/39 entry.
        Assert.Equal(260, p.ParamsDic.Count - 1);
        BlockEditorManager.Instance.BlockCount = 256;
    }

    [Fact]
    public void ParametersFollowTheConfigListAndGoBackToTheirKeys()
    {
        BlockEditorManager.Instance.ParametersConfigs = new List<ParametersConfig> { Config(60, 64), Config(60, 0), Config(60, 1) };
        var p = new Params();
        p.SetValue(60, 64, 1);
        p.SetValue(60, 0, 500);

        p.DicToParameters();
        // There is one entry per config, in list order. A config with no key reads as 0.
        Assert.Equal(new uint[] { 1, 500, 0 }, p.Parameters.ConvertAll(x => x.Value));
        Assert.Same(BlockEditorManager.Instance.ParametersConfigs[1], p.Parameters[1].Config);

        p.Parameters[1].Value = 600;
        p.ParametersToDic();
        Assert.Equal(600u, p.ParamsDic[60 * 256]);
        // This is written back even though the key was never in the dictionary.
        Assert.Equal(0u, p.ParamsDic[60 * 256 + 1]);
        Assert.Equal(600u, p.GetParameterValue(60, 0));
        Assert.Equal(0u, p.GetParameterValue(61, 0));
    }
}

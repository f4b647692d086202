using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using BlockEditor2.Model;
using Xunit;

public class CommandTests
{
    // Command's constructor also stores the edited BlockItem, a WPF-bound type that does not load
    // off Windows, so the snapshot is laid into the command as the constructor would lay it.
    static Command Snapshot(uint[] firsts, uint[] seconds, uint[] values)
    {
        var command = (Command)RuntimeHelpers.GetUninitializedObject(typeof(Command));
        var blocks = new List<Block>();
        for (int i = 0; i < firsts.Length; i++)
        {
            blocks.Add(new Block { First = firsts[i], Second = seconds[i] });
        }
        var parameters = new List<Parameter>();
        foreach (var value in values)
        {
            parameters.Add(new Parameter { Value = value });
        }
        typeof(Command).GetField("blocks", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, blocks);
        typeof(Command).GetField("parameters", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, parameters);
        return command;
    }

    [Fact]
    public void RevertRestoresBlocksAndParametersByPosition()
    {
        BlockEditorManager.Instance.BlockCount = 2;
        BlockEditorManager.Instance.ParametersConfigs = new List<ParametersConfig> { new ParametersConfig { Assort = 60, No = 0 }, new ParametersConfig { Assort = 60, No = 1 } };
        var p = new Params();
        p.DicToBlocks();
        p.DicToParameters();
        var snapshot = Snapshot(new uint[] { 0x02000000, 0 }, new uint[] { 100, 0 }, new uint[] { 500, 7 });

        snapshot.Revert(p);
        Assert.Equal(new uint[] { 0x02000000, 0 }, p.Blocks.ConvertAll(b => b.First));
        Assert.Equal(new uint[] { 100, 0 }, p.Blocks.ConvertAll(b => b.Second));
        Assert.Equal(new uint[] { 500, 7 }, p.Parameters.ConvertAll(x => x.Value));
        BlockEditorManager.Instance.BlockCount = 256;
    }
}

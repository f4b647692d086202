using System;
using System.Collections.Generic;
using BlockEditor2.Model;
using Xunit;

public class ManagerTests
{
    /// <summary>
    /// Every test shares this one instance, so each test must put back what it changes. ParamsTests
    /// turns off parallel runs for the same reason.
    /// </summary>
    static BlockEditorManager Manager => BlockEditorManager.Instance;

    // Runs a test on the manager with a two-block program and one parameter (Pr60.00 = 500), and
    // puts back everything it changes.
    static void WithProgram(Action test)
    {
        var save = Manager.WELVAREX6SaveParams;
        var open = Manager.WELVAREX6OpenParams;
        var write = Manager.WELVAREX6WriteParams;
        var comment = Manager.WELVAREX6CommentSet;
        var count = Manager.BlockCount;
        var configs = Manager.ParametersConfigs;
        // This is a copy, because the same dictionary is cleared and refilled below. Keeping only
        // the reference would lose the saved entries.
        var dic = new Dictionary<int, uint>(Manager.Params.ParamsDic);
        var edited = Manager.IsEdited;
        var sync = Manager.AmpRAMSync;
        try
        {
            Manager.BlockCount = 2;
            Manager.ParametersConfigs = new List<ParametersConfig> { new ParametersConfig { Assort = 60, No = 0 } };
            Manager.Params.ParamsDic.Clear();
            Manager.Params.SetValue(56, 0, 0x02000000);
            Manager.Params.SetValue(60, 0, 500);
            // Blocks and Parameters are rebuilt from the dictionary. Without these calls the test
            // would still see the previous program's lists.
            Manager.Params.DicToBlocks();
            Manager.Params.DicToParameters();
            test();
        }
        finally
        {
            Manager.WELVAREX6SaveParams = save;
            Manager.WELVAREX6OpenParams = open;
            Manager.WELVAREX6WriteParams = write;
            Manager.WELVAREX6CommentSet = comment;
            Manager.BlockCount = count;
            Manager.ParametersConfigs = configs;
            Manager.Params.ParamsDic.Clear();
            foreach (var entry in dic)
            {
                Manager.Params.ParamsDic.Add(entry.Key, entry.Value);
            }
            // These are rebuilt after the refill so the lists match the restored dictionary again.
            Manager.Params.DicToBlocks();
            Manager.Params.DicToParameters();
            Manager.IsEdited = edited;
            Manager.AmpRAMSync = sync;
        }
    }

    [Fact]
    public void SaveHandsTheCurrentEditsToTheCallbackAndClearsEditedOnlyWhenItSaves() => WithProgram(() =>
    {
        Dictionary<int, uint> seen = null;
        bool saved = true;
        // The dictionary is copied at call time. This shows that block and parameter edits reach
        // ParamsDic before the callback runs.
        Manager.WELVAREX6SaveParams = (p, path) => { seen = new Dictionary<int, uint>(p.ParamsDic); return saved; };
        Manager.Params.Blocks[1].First = 0x07000000;
        Manager.Params.Parameters[0].Value = 600;
        Manager.IsEdited = true;

        Assert.True(Manager.SaveParams("a.blk"));
        // Block 1's first word sits at key 56 * 256 + 2, because each block takes two numbers.
        Assert.Equal(0x07000000u, seen[56 * 256 + 2]);
        Assert.Equal(600u, seen[60 * 256]);
        Assert.False(Manager.IsEdited);

        saved = false;
        Manager.IsEdited = true;
        Assert.False(Manager.SaveParams("a.blk"));
        Assert.True(Manager.IsEdited);
    });

    [Fact]
    public void CommentMarksTheProgramEditedUnlessCancelled() => WithProgram(() =>
    {
        bool set = false;
        Manager.WELVAREX6CommentSet = () => set;
        Manager.IsEdited = false;

        Assert.False(Manager.CommentSet());
        Assert.False(Manager.IsEdited);

        set = true;
        Assert.True(Manager.CommentSet());
        Assert.True(Manager.IsEdited);
    });

    [Fact]
    public void AFailedDriveWriteLeavesTheSyncState() => WithProgram(() =>
    {
        Manager.WELVAREX6WriteParams = (p, type) => false;
        Manager.AmpRAMSync = BlockEditorManager.SyncState.NotSync;

        Assert.False(Manager.WriteParams(Params.WriteTypes.EEPROM));
        Assert.Equal(BlockEditorManager.SyncState.NotSync, Manager.AmpRAMSync);
    });

    [Fact]
    public void AFailedOpenReturnsItsResultAndLeavesTheProgram() => WithProgram(() =>
    {
        // The callback changes the Params it is given, yet with a result of 3 the blocks and
        // parameters keep their earlier values.
        Manager.WELVAREX6OpenParams = (p, path) => { p.SetValue(56, 0, 0x07000000); p.SetValue(60, 0, 1); return 3; };
        Manager.IsEdited = true;
        Manager.AmpRAMSync = BlockEditorManager.SyncState.SyncRAM;

        Assert.Equal(3, Manager.OpenParams("a.blk"));
        Assert.Equal(0x02000000u, Manager.Params.Blocks[0].First);
        Assert.Equal(500u, Manager.Params.Parameters[0].Value);
        Assert.True(Manager.IsEdited);
        Assert.Equal(BlockEditorManager.SyncState.SyncRAM, Manager.AmpRAMSync);
    });
}

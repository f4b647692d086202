using System;
using BlockEditor2.Model;
using BlockEditor2.ViewModel;
using Xunit;

public class BlockTests
{
    [Fact]
    public void FieldSettersMaskTheirValueAndKeepTheOtherBits()
    {
        var block = new Block { First = 0xFFFFFFFF, Second = 0xFFFFFFFF };
        block.Arg1 = 0x1B;
        Assert.Equal(0xFFBFFFFFu, block.First);
        block.Arg6 = 0x12;
        Assert.Equal(0xFFBFFF12u, block.First);
        block.Arg7_Byte1 = 0;
        Assert.Equal(0xFFFF00FFu, block.Second);
        block.Arg7_Byte3 = 0x80;
        Assert.Equal(0x80FF00FFu, block.Second);
        block.Arg2_4 = 1025;
        Assert.Equal(1, block.Arg2_4);
        Assert.Equal(0xFFB00712u, block.First);
    }

    [Fact]
    public void PairedBitFieldsWriteBitNOfBothBytes()
    {
        var block = new Block();
        block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = 0x00010001;
        Assert.Equal(0x00080008u, block.Second);
        block.Arg7_Byte1_Bit6_and_Byte3_Bit6 = 0x00010000;
        Assert.Equal(0x40080008u, block.Second);
        Assert.Equal(0x00010000u, block.Arg7_Byte1_Bit6_and_Byte3_Bit6);
        block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = 0;
        Assert.Equal(0x40000000u, block.Second);
    }

    [Fact]
    public void CodeFFIsIgnoredAndOnlyForceUpdateCodeStoresIt()
    {
        var block = new Block { First = 0x02123456 };
        block.Code = 0xFF;
        Assert.Equal(0x02123456u, block.First);
        block.Code = 0x80;
        Assert.Equal(0x80123456u, block.First);
        block.ForceUpdateCode(0xFF);
        Assert.Equal(0xFF123456u, block.First);
    }

    [Theory]
    [InlineData(0x00, 0x00000000, 0x00000000)]
    [InlineData(0x01, 0x01000EFF, 0x00000000)]
    [InlineData(0x02, 0x02000EFF, 0x00000000)]
    [InlineData(0x03, 0x030002FF, 0xFFFFFFFF)]
    [InlineData(0x04, 0x042FF3FF, 0xFFFFFFFF)]
    [InlineData(0x05, 0x051FFFFF, 0xFFFFFFFF)]
    [InlineData(0x06, 0x060FF2FF, 0xFFFFFFFF)]
    [InlineData(0x07, 0x07FFFEFF, 0x00000000)]
    [InlineData(0x08, 0x08000EFF, 0xFFFFFFFF)]
    [InlineData(0x09, 0x09F002FF, 0xFFFFFFFF)]
    [InlineData(0x0A, 0x0A0002FF, 0xFFFFFFFF)]
    [InlineData(0x60, 0x60F00EFF, 0x00000000)]
    [InlineData(0x61, 0x610FFEFF, 0xFFFFFFFF)]
    [InlineData(0x62, 0x62FFFDFF, 0xFFFFFFFF)]
    [InlineData(0x70, 0x701FFF00, 0xF30000FF)]
    [InlineData(0x71, 0x71100200, 0xFCFFFF00)]
    [InlineData(0x72, 0x721FFC00, 0xFCFFFF00)]
    [InlineData(0x73, 0x7300FCFF, 0xFFFFFFFF)]
    [InlineData(0x74, 0x74000EFF, 0xFFFFFFFF)]
    [InlineData(0x75, 0x7511FE00, 0xF0FF0000)]
    [InlineData(0x76, 0x761FFC00, 0xF0FF0000)]
    public void ClearAsRewritesOnlyTheFieldsOfTheType(int code, uint first, uint second)
    {
        var block = new Block { First = 0xFFFFFFFF, Second = 0xFFFFFFFF };
        block.ClearAs((BlockItem.BlockFunctionTypes)code);
        Assert.Equal(first, block.First);
        Assert.Equal(second, block.Second);
    }

    [Fact]
    public void ClearAsRefusesTypesItDoesNotList()
    {
        Assert.Throws<Exception>(() => new Block().ClearAs((BlockItem.BlockFunctionTypes)0x0B));
    }
}

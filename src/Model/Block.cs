/*
 * Packs one block's command into two 32-bit words and exposes bit fields of them as properties.
 * Code holds bits 31-24 of First and the Arg1 to Arg6 views cover its lower 24 bits, while Arg7
 * and its byte and bit views read and write Second. Apart from Code ignoring 0xFF, each narrower
 * field's setter masks the value to the field width, clears only that field's bits and ORs the new
 * bits in, so neighbouring fields keep their values. Several views overlap the same bits, so
 * writing one changes what others read. ClearAs loads per-type starting values into these fields,
 * and Params fills and reads back First and Second.
 */
using BlockEditor2.ViewModel;
using System;

namespace BlockEditor2.Model
{
    /// <summary>
    /// Holds no state beyond the two words and Index, so every property is a computed view and two
    /// blocks with equal First and Second read identically.
    /// </summary>
    public class Block
    {
        // First or Second is not Turn.
        /*    Turn   First(Higher or Left):Second(Lower or Right)
            $_H Bit1：2
            $_L Bit0：2
            $1  bit5：4
            $2  bit3：4
            $3  bit1：4
            $5  bit1：2
            $7  bit4： 1  //Byte0 bit0 and Byte2 bit0
            $8  bit5： 1  //　　　 bit1 and 　　　 bit3
            $9  bit6： 1  //      bit2 　　　 bit4
            $a  bit7： 1  //      bit3 　　　 bit5
            $b  bit0:  1  //      bit4 　　　 bit6
            $c  bit1： 1  //      bit4 　　　 bit7
            $d  bit2： 1  //Byte1 bit0 and Byte3 bit0
            $e  bit3： 1  //      bit1 　　　 bit1
            $f  bit4： 1  //      bit2 　　　 bit2
            $g  bit5： 1  //      bit3 　　　 bit3
        */
        public uint First { get;set; } 
        /// <summary>
        /// Backing word for Arg7 and all Arg7_ views; bits 31-0 are addressed directly with no
        /// reserved area.
        /// </summary>
        public uint Second { get;set; }

        /// <summary>
        /// Not stored in either word; Params.DicToBlocks sets it to the block's list position when
        /// blocks are rebuilt.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Top byte of First; example: First 0x0A123456 reads Code 0x0A.
        /// </summary>
        public byte Code
        {
            get
            {
                // Bit31~24(7:0)
                return Convert.ToByte((First >> 24) & 0xFF); // Bit31~24(7:0)
            }
            set
            {
                // Because of this guard a Code of 0xFF cannot be stored through this property;
                // ForceUpdateCode or a direct write to First is needed for that.
                if (value == 0xFF) // BlockHiの場合は何もしない。
                    return;

                Byte mask = 0xFF; // Code最大値。
                                  // Bit31~24(7:0)
                uint code = Convert.ToUInt32((value & mask)) << 24; //  Bit31~24(7:0)
                // Keeping bits 23-0 preserves every argument field across a code change.
                uint data = First & 0xFFFFFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Bits 23-20, the same bits as Arg1_H (23-22) and Arg1_L (21-20); example: Arg1 = 0xB
        /// (binary 1011) then reads Arg1_H = 2 and Arg1_L = 3.
        /// </summary>
        public byte Arg1
        {
            get
            {
                return Convert.ToByte((First >> 20) & 0xF);
            }
            set
            {
                Byte mask = 0xF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 20);
                uint data = First & 0xFF0FFFFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Upper half of Arg1; values above 3 lose their upper bits to the 0x3 mask, so 5 stores as
        /// 1.
        /// </summary>
        public byte Arg1_H
        {
            get
            {
                return Convert.ToByte((First >> 22) & 0x3); // bit22
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 22);
                uint data = First & 0xFF3FFFFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Lower half of Arg1, bits 21-20; clearing with 0xFFCFFFFF leaves Arg1_H untouched.
        /// </summary>
        public byte Arg1_L
        {
            get
            {
                return Convert.ToByte((First >> 20) & 0x3); // bit20
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 20);
                uint data = First & 0xFFCFFFFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Bits 19-16, split into Arg2_H (19-18) and Arg2_L (17-16), and also the top four bits of
        /// Arg2_4.
        /// </summary>
        public byte Arg2
        {
            get
            {
                return Convert.ToByte((First >> 16) & 0xF);
            }
            set
            {
                Byte mask = 0xF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 16);
                uint data = First & 0xFFF0FFFF;
                First = code | data;
            }
        }
        public byte Arg2_H
        {
            get
            {
                return Convert.ToByte((First >> 18) & 0x3); // bit18
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 18);
                uint data = First & 0xFFF3FFFF;
                First = code | data;
            }
        }
        public byte Arg2_L
        {
            get
            {
                return Convert.ToByte((First >> 16) & 0x3); // bit16
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 16);
                uint data = First & 0xFFFCFFFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Ten bits 19-10 spanning all of Arg2, Arg3 and Arg4; example: Arg2_4 = 0x3FF reads back
        /// as Arg2 = 0xF, Arg3 = 0xF and Arg4 = 3, and any value above 1023 is cut to its low ten
        /// bits.
        /// </summary>
        public UInt16 Arg2_4
        {
            get
            {
                return Convert.ToUInt16((First >> 10) & 0x3FF);
            }
            set
            {
                UInt16 mask = 0x3FF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 10);
                uint data = First & 0xFFF003FF;
                First = code | data;
            }
        }
        /// <summary>
        /// Bits 15-12, split into Arg3_H (15-14) and Arg3_L (13-12), and the middle four bits of
        /// Arg2_4.
        /// </summary>
        public byte Arg3
        {
            get
            {
                return Convert.ToByte((First >> 12) & 0xF);
            }
            set
            {
                Byte mask = 0xF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 12);
                uint data = First & 0xFFFF0FFF;
                First = code | data;
            }
        }
        public byte Arg3_H
        {
            get
            {
                return Convert.ToByte((First >> 14) & 0x3);
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 14);
                uint data = First & 0xFFFF3FFF;
                First = code | data;
            }
        }
        public byte Arg3_L
        {
            get
            {
                return Convert.ToByte((First >> 12) & 0x3);
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 12);
                uint data = First & 0xFFFFCFFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Bits 11-10, the same bits as the low two bits of Arg2_4.
        /// </summary>
        public byte Arg4
        {
            get
            {
                return Convert.ToByte((First >> 10) & 0b11);
            }
            set
            {
                Byte mask = 0b11; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 10);
                uint data = First & 0xFFFFF3FF;
                First = code | data;
            }
        }
        /// <summary>
        /// Bits 9-8, combining Arg5_H (bit 9) and Arg5_L (bit 8); example: Arg5 = 2 reads Arg5_H =
        /// 1 and Arg5_L = 0.
        /// </summary>
        public byte Arg5
        {
            get
            {
                return Convert.ToByte((First >> 8) & 0x3); // bit9,8
            }
            set
            {
                Byte mask = 0x3; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 8);
                uint data = First & 0xFFFFFCFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Single bit 9; only bit 0 of the value is kept, so 2 stores as 0.
        /// </summary>
        public byte Arg5_H
        {
            get
            {
                return Convert.ToByte((First >> 9) & 0x1);
            }
            set
            {
                Byte mask = 0x1; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 9);
                uint data = First & 0xFFFFFDFF;
                First = code | data;
            }
        }
        public byte Arg5_L
        {
            get
            {
                return Convert.ToByte((First >> 8) & 0x1);
            }
            set
            {
                Byte mask = 0x1; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 8);
                uint data = First & 0xFFFFFEFF;
                First = code | data;
            }
        }
        /// <summary>
        /// Bits 7-0, the only First field below bit 8 and not shared with any other view.
        /// </summary>
        public byte Arg6
        {
            get
            {
                return Convert.ToByte((First) & 0xFF);
            }
            set
            {
                Byte mask = 0xFF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask));
                uint data = First & 0xFFFFFF00;
                First = code | data;
            }
        }

        /// <summary>
        /// Whole-word alias of Second with no masking, so writing it replaces every Arg7_Byte and
        /// bit view at once.
        /// </summary>
        public uint Arg7
        {
            get
            {
                return Second;
            }
            set
            {
                Second = value;
            }
        }
        /// <summary>
        /// Lowest byte of Second; also bits 0-7 of the paired Byte0/Byte2 views.
        /// </summary>
        public byte Arg7_Byte0
        {
            get
            {
                return Convert.ToByte((Second) & 0xFF);
            }
            set
            {
                Byte mask = 0xFF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask));
                uint data = Second & 0xFFFFFF00;
                Second = code | data;
            }
        }
        public byte Arg7_Byte1
        {
            get
            {
                return Convert.ToByte((Second >> 8) & 0xFF);
            }
            set
            {
                Byte mask = 0xFF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 8);
                uint data = Second & 0xFFFF00FF;
                Second = code | data;
            }
        }
        public byte Arg7_Byte2
        {
            get
            {
                return Convert.ToByte((Second >> 16) & 0xFF);
            }
            set
            {
                Byte mask = 0xFF; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 16);
                uint data = Second & 0xFF00FFFF;
                Second = code | data;
            }
        }
        /// <summary>
        /// Top byte of Second, which also holds Arg7_Byte3_Bit1_0 and Arg7_Byte3_Bit3_2.
        /// </summary>
        public byte Arg7_Byte3
        {
            get
            {
                return Convert.ToByte((Second >> 24) & 0xFF);
            }
            set
            {
                Byte mask = 0xFF; // Code最大値。
                // The shift is applied after conversion to uint; shifting the int first would make
                // values of 0x80 and above negative, and Convert.ToUInt32 throws OverflowException
                // on a negative int.
                uint code = Convert.ToUInt32((value & mask)) << 24;
                uint data = Second & 0x00FFFFFF;
                Second = code | data;
            }
        }
        /// <summary>
        /// Bits 25-24 of Second, the low two bits of Arg7_Byte3.
        /// </summary>
        public byte Arg7_Byte3_Bit1_0
        {
            get
            {
                return Convert.ToByte((Second >> 24) & 0b11);
            }
            set
            {
                Byte mask = 0b11; // Code最大値。
                uint code = Convert.ToUInt32((value & mask)) << 24;
                uint data = Second & 0xFCFFFFFF;
                Second = code | data;
            }
        }
        /// <summary>
        /// Bits 27-26 of Second; shifting before conversion stays within positive int range because
        /// the value is at most 3.
        /// </summary>
        public byte Arg7_Byte3_Bit3_2
        {
            get
            {
                return Convert.ToByte((Second >> 26) & 0b11);
            }
            set
            {
                Byte mask = 0b11; // Code最大値。
                uint code = Convert.ToUInt32((value & mask) << 26);
                uint data = Second & 0xF3FFFFFF;
                Second = code | data;
            }
        }
        /// <summary>
        /// Reads or writes bit 0 and bit 16 of Second together; the value carries them in its own
        /// bit 0 and bit 16, so results are 0, 1, 0x10000 or 0x10001, not 0 to 3. Example: Second =
        /// 0x0008_0001 reads 0x0000_0001 here.
        /// </summary>
        public UInt32 Arg7_Byte0_Bit0_and_Byte2_Bit0
        {
            get
            {
                return Second & 0x0001_0001;
            }
            set
            {
                var code = value & 0x0001_0001;
                var data = Second & 0xFFFE_FFFE;
                Second = code | data;
            }
        }
        /// <summary>
        /// Same pairing shifted by one: value bits 0 and 16 map to Second bits 1 and 17. Example:
        /// Second = 0x0002_0000 reads 0x0001_0000.
        /// </summary>
        public UInt32 Arg7_Byte0_Bit1_and_Byte2_Bit1
        {
            get
            {
                return (Second >> 1) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 1;
                var data = Second & 0xFFFD_FFFD;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte0_Bit2_and_Byte2_Bit2
        {
            get
            {
                return (Second >> 2) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 2;
                var data = Second & 0xFFFB_FFFB;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte0_Bit3_and_Byte2_Bit3
        {
            get
            {
                return (Second >> 3) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 3;
                var data = Second & 0xFFF7_FFF7;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte0_Bit4_and_Byte2_Bit4
        {
            get
            {
                return (Second >> 4) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 4;
                var data = Second & 0xFFEF_FFEF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte0_Bit5_and_Byte2_Bit5
        {
            get
            {
                return (Second >> 5) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 5;
                var data = Second & 0xFFDFFFDF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte0_Bit6_and_Byte2_Bit6
        {
            get
            {
                return (Second >> 6) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 6;
                var data = Second & 0xFFBFFFBF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte0_Bit7_and_Byte2_Bit7
        {
            get
            {
                return (Second >> 7) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 7;
                var data = Second & 0xFF7FFF7F;
                Second = code | data;
            }
        }
        /// <summary>
        /// From here the pairs cover Byte1 and Byte3: value bits 0 and 16 map to Second bits 8+K
        /// and 24+K, overlapping Arg7_Byte3_Bit1_0 for K of 0 and 1 and Arg7_Byte3_Bit3_2 for K of
        /// 2 and 3.
        /// </summary>
        public UInt32 Arg7_Byte1_Bit0_and_Byte3_Bit0
        {
            get
            {
                return (Second >> 8) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 8;
                var data = Second & 0xFEFFFEFF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte1_Bit1_and_Byte3_Bit1
        {
            get
            {
                return (Second >> 9) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 9;
                var data = Second & 0xFDFFFDFF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte1_Bit2_and_Byte3_Bit2
        {
            get
            {
                return (Second >> 10) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 10;
                var data = Second & 0xFBFFFBFF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte1_Bit3_and_Byte3_Bit3
        {
            get
            {
                return (Second >> 11) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 11;
                var data = Second & 0xF7FFF7FF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte1_Bit4_and_Byte3_Bit4
        {
            get
            {
                return (Second >> 12) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 12;
                var data = Second & 0xEFFFEFFF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte1_Bit5_and_Byte3_Bit5
        {
            get
            {
                return (Second >> 13) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 13;
                var data = Second & 0xDFFFDFFF;
                Second = code | data;
            }
        }
        public UInt32 Arg7_Byte1_Bit6_and_Byte3_Bit6
        {
            get
            {
                return (Second >> 14) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 14;
                var data = Second & 0xBFFFBFFF;
                Second = code | data;
            }
        }
        /// <summary>
        /// Highest pair, Second bits 15 and 31; the uint shift of 15 cannot overflow because the
        /// masked value has only bits 0 and 16.
        /// </summary>
        public UInt32 Arg7_Byte1_Bit7_and_Byte3_Bit7
        {
            get
            {
                return (Second >> 15) & 0x0001_0001;
            }
            set
            {
                var code = (value & 0x0001_0001) << 15;
                var data = Second & 0x7FFF7FFF;
                Second = code | data;
            }
        }
        /// <summary>
        /// Like the Code setter but without the 0xFF guard, so every byte value, 0xFF included,
        /// replaces bits 31-24 while bits 23-0 are kept.
        /// </summary>
        public void ForceUpdateCode(byte code)
        {
            // Bit31~24(7:0)
            uint gencode = Convert.ToUInt32(( code & 0xFF)) << 24; //  Bit31~24(7:0)
            uint data = First & 0xFFFFFF;
            First = gencode | data;
        }
        /// <summary>
        /// Loads the starting field values for the given function type. Only Empty zeroes both
        /// words; every other case writes just the fields it names, so bits outside them keep what
        /// the block held before. Example: Block62h writes only Code and Arg5_H, leaving Arg1 to
        /// Arg4, Arg6 and all of Second unchanged. BlockUnsupported and any type without a case
        /// throw.
        /// </summary>
        public void ClearAs(BlockItem.BlockFunctionTypes type)
        {
            switch(type)
            {
                case BlockItem.BlockFunctionTypes.Empty:
                    // Zeroing First also sets Code to 0, which the Code setter would allow but is
                    // written here directly.
                    this.First = 0;
                    this.Second = 0;
                    break;
                case BlockItem.BlockFunctionTypes.Block01h: // 速度制限
                    Code = 0x01;
                    Arg5_L = 0; // 通常制限
                    // Setting Arg7 to 0 clears all of Second, so every Arg7_Byte and paired bit
                    // view reads 0 afterwards.
                    Arg7 = 0; // Vlimit変数
                    Arg1 = 0; // * V
                    Arg2 = 0; // * Vlimit変数
                    Arg3 = 0; // * V
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block02h: // 位置制限
                    Code = 0x02;
                    Arg5_L = 0;
                    Arg7 = 0;
                    Arg1 = 0;
                    Arg2 = 0;
                    Arg3 = 0;
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block03h: // トルク制限
                    Code = 0x03;
                    Arg5_L = 0;
                    // Block03h clears Arg4 rather than Arg7, so unlike 01h and 02h its Second word
                    // is left as it was.
                    Arg4 = 0;
                    Arg1 = 0;
                    Arg2 = 0;
                    Arg3 = 0;
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block04h: // 逆転制御
                    Code = 0x04;
                    Arg5_L = 1; // 現在停止時のみ有効
                    Arg1 = 2; // 機構停止待ち[ms]
                    Arg4 = 0; // 0:電流位置で逆転, 1:目標位置で逆転
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                 case BlockItem.BlockFunctionTypes.Block05h: // 空走し
                    Code = 0x05;
                    Arg5_L = 1;
                    Arg1 = 1;
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block06h: // トルクフィルター
                    Code = 0x06;
                    Arg5_L = 0;
                    Arg1 = 0;
                    Arg4 = 0;
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block07h:　// 直接加算
                    Code = 0x07;
                    Arg5_L = 0;
                    Arg7 = 0; // 0＋速度指令値
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block08h: // 相対位置決め
                    Code = 0x08;
                    Arg5_L = 0;
                    // The six 2-bit halves together cover bits 23-12, the same bits as Arg1, Arg2
                    // and Arg3.
                    Arg1_L = 0; // 1ビット目
                    Arg1_H = 0; // 2ビット目
                    Arg2_L = 0; // 3ビット目
                    Arg2_H = 0; // 4ビット目
                    Arg3_L = 0; // 5ビット目
                    Arg3_H = 0; // 6ビット目
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block09h: // コマンド入力形成
                    Code = 0x09;
                    Arg5_L = 0;
                    Arg2_4 = 0; // Kfrs
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block0Ah: // コマンドローパスフィルタ
                    // Code is written after the arguments here; the order does not matter because
                    // Code and these fields use separate bits.
                    Arg5_L = 0;
                    Arg1 = 0;
                    Code = 0x0a;
                    Arg2_4 = 0;
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block60h: // 判定
                    Code = 0x60;
                    Arg5_L = 0;
                    Arg7 = 0; // Data
                    Arg2 = 0; // Comparison method
                    // Arg2 and Arg3 together cover bits 19-12, the same bits as the upper eight
                    // bits of Arg2_4.
                    Arg3 = 0; // Comparison condition
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block61h:
                    Code = 0x61;
                    Arg5_L = 0;
                    Arg1 = 0;
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block62h: // WAIT BLOCK
                    Code = 0x62;
                    // Arg5_L is not written for this type, so bit 8 keeps its earlier value.
                    Arg5_H = 0x00; // 次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block70h: // 判定：目標位置付近
                    Code = 0x70;
                    Arg5_L = 1;
                    Arg6 = 0; // Count sekigai judge
                    Arg1 = 0x1; // NEARイベント表示遅延時間[ms]
                    // Only bits 27-26, Byte1 and Byte2 of Second are written, leaving Byte0 and
                    // bits 31-28 and 25-24 as they were.
                    Arg7_Byte3_Bit3_2 = 0; // 0:Position commandarival, 1:Position command
                    Arg7_Byte1 = 0; // Left Range
                    Arg7_Byte2 = 0; // Right Range
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block71h: // 判定：トルク
                    Code = 0x71;
                    Arg5_L = 0;
                    Arg6 = 0; // Count sekigai judge
                    Arg1 = 0x1; // NEARイベント表示遅延時間[ms]
                    Arg7_Byte3_Bit1_0 = 0; // 0:normal, 1:constant torque, 2:trial run
                    Arg7_Byte0 = 0; // Threshold[1~3000%]
                    // Arg2_4 covers bits 19-10, so this also zeroes what Arg2, Arg3 and Arg4 would
                    // read.
                    Arg2_4 = 0; // Hysteresis width[0.1%]
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block72h: // 判定：独自コード
                    Code = 0x72;
                    Arg6 = 0; // Count sekigai judge
                    Arg1 = 0x1; // NEARイベント表示遅延時間[ms]
                    Arg7_Byte3_Bit1_0 = 0; // 0:normal, 1:constant torque, 2:trial run
                    Arg7_Byte0 = 0; // Threshold[1~3000%]
                    // Unlike most cases, Arg5_H is set to 0 here, as in the 73h and 76h cases.
                    Arg5_H = 0x00; // 終了せずに次へ進む
                    Arg5_L = 0; // WHEN MOTORING
                    break;
                case BlockItem.BlockFunctionTypes.Block73h: // サボタージュ
                    Code = 0x73;
                    Arg1 = 0; // Wait time 
                    Arg2 = 0; // 0:Error code release, 1:A contact signal, 2:Trigger clear
                    Arg5_H = 0x00; // 終了せずに次へ進む
                    Arg5_L = 0; // クリアトリガーのクリアはいらない
                    break;
                case BlockItem.BlockFunctionTypes.Block74h: // ステータスクリア
                    Code = 0x74;
                    Arg5_L = 0;
                    Arg1_L = 0; // 1ビット目
                    Arg1_H = 0; // 2ビット目
                    Arg2_L = 0; // 3ビット目
                    Arg2_H = 0; // 4ビット目
                    Arg3_L = 0; // 5ビット目
                    Arg3_H = 0; // 6ビット目
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block75h: // 判定：温度監視
                    Code = 0x75;
                    Arg5_L = 0;
                    Arg6 = 0; // Count sekigai judge
                    Arg1 = 0x1; // NEARイベント表示遅延時間[ms]
                    Arg2 = 0x1; // Comparison condition 1
                    Arg7_Byte3_Bit1_0 = 0; // Threshold
                    Arg7_Byte0 = 0; // Threshold[1~3000%]
                    // Writes bits 27-26 while the line above writes bits 25-24, so all four low
                    // bits of Byte3 are zeroed in two steps.
                    Arg7_Byte3_Bit3_2 = 0; // Comparison condition 2
                    Arg7_Byte1 = 0; // Threshold 2
                    Arg5_H = 0x01; // 終了せずに次へ進む
                    break;
                case BlockItem.BlockFunctionTypes.Block76h: // 判定：アラーム発生中
                    Code = 0x76;
                    Arg6 = 0; // Count sekigai judge
                    Arg1 = 0x1; // NEARイベント表示遅延時間[ms]
                    Arg7_Byte3_Bit1_0 = 0; // 0:Normal condition，1:Warning condition，2:Alarm conditon
                    Arg7_Byte0 = 0; // Threshold[1~3000%]
                    Arg7_Byte3_Bit3_2 = 0; // 0:alarm, 1:warning, 2:both
                    Arg7_Byte1 = 0; // 0:Safety-related parameter error, 1:All other error
                    Arg5_H = 0x00; // 終了せずに次へ進む
                    Arg5_L = 0; // WHEN OCCURED
                    break;
                case BlockItem.BlockFunctionTypes.BlockUnsupported:
                default:
                    // A plain Exception is thrown, so callers cannot catch this case by a narrower
                    // exception type.
                    throw new Exception("BlockUnsupportedはクリアーできない or 未対応種類");
            }
        }
    }
}

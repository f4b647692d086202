/*
 * Describes one monitored pin: whether it reads the input or the output signal word and which bits
 * of that word belong to it. MonitorData.GetPinState turns each entry into an on/off flag in list
 * order.
 */
using System;

namespace BlockEditor2.Model
{
    /*
     #[出力ピン設定]
     ||出力信号|No.|Assort6f||機能|bit0|bit1|bit2|bit3|bit4|bit5|bit6|bit7|
     ||ブロック判定(OUT0)|64|+0||ブロック判定(0-7固定)|INPUT_MODE3||||||||
     ||ブロック判定(OUT1)|65|+1||ブロック判定|INPUT_MODE3|||||||||
     ||ブロック判定(OUT2)|66|+2||ブロック判定|INPUT_MODE3||||||||
     ||ブロック判定(OUT3)|67|+3||ブロック判定|INPUT_MODE3||||||||

    ||サーボアラーム(ALM+)|66|+2| |0x0001||||||||||

    ||サーボアラーム(ALM+)|66|+2||レディ|0x0002|||||||||
    ||サーボアラーム(ALM+)|66|+2||サーボレディ|0x0004|||||||||
    ||サーボアラーム(ALM+)|66|+2||制御モード確認|0x0008|||0x200000|||||
    ||サーボアラーム(ALM+)|66|+2||制御モード確認|0x0008|||0x200000|||||
    ||サーボアラーム(ALM+)|66|+2||位置ブロックジャンプサーボ|0x0008|||||||||
    ||サーボアラーム(ALM+)|66|+2||位置ブロックジャンプゼロ|0x0010|||||||||
    ||サーボアラーム(ALM+)|66|+2||±TLIM限界フラッグ|0x0020|||||||||
    ||サーボアラーム(ALM+)|66|+2||ブレーキ動作指令出力|0x20|||||||||
    ||サーボアラーム(ALM+)|66|+2||プログラムJOGホールド状態|0x0020||||||||0x400|

    ||MOFF状態(MOFF)|67|+3||保持ブレーキ解除中出力|0x0040|||||||||
     */
    public class PinsConfig
    {
        public enum PinTypes : byte
        {
            Input,
            Output
        };
        public PinTypes Type { get; set; }

        /// <summary>
        /// A pin reads as on when any Mask bit is set in its signal word, so a mask with several
        /// bits is on if at least one of them is set.
        /// </summary>
        public UInt32 Mask { get; set; }
        public string Name { get; set; }
        public string Symbol { get; set; }
    }
}

using BlockEditor2.Model;

namespace BlockEditor2.ViewModel.Pages
{
    /// <summary>
    /// ブロック設定画面(相対位置)のViewModelです。Same as the absolute move, but Arg7 holds the
    /// signed distance from where the move starts.
    /// </summary>
    public class BlockSetting01h : BlockSetting02h
    {
        /// <summary>
        /// 1つ目のパラメータを取得
        /// </summary>
        public static new string GetParam1(BlockItem item)
        {
            return ((int)item.Block.Arg7).ToString("#,0") + " [" + Properties.Resources.PulseUnit + "]";
        }

        /// <summary>
        /// 1つ目のパラメータのタイトルを取得
        /// </summary>
        public static new string GetParamTitle1()
        {
            return Properties.Resources.Distance;
        }
    }
}

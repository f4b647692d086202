/*
 * Backs a block page whose only editable setting is the stop flag, held in Arg5_H as 0 for true
 * and 1 for false. Every summary method returns an empty string, so the block gives no parameter
 * text or titles. UpdateBlockItem sets the item that the flag reads and raises notices for all
 * properties.
 */
using BlockEditor2.Model;
using BlockEditor2.ViewModel.Pages;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting62h : PageVMBase
    {
        public bool StopThisBlock
        {
            get
            {
                if (this.currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                // Do is called before Arg5_H changes, and the item's ParameterChanged runs before
                // this page's own notice.
                UndoManager.Instance.Do(this.currentItem);

                if (value)
                    this.currentItem.Block.Arg5_H = 0;
                else
                    this.currentItem.Block.Arg5_H = 1;

                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.StopThisBlock);
            }
        }

        public static string GetParam1(BlockItem item)
        {
            return string.Empty;
        }

        public static string GetParam2(BlockItem item)
        {
            return string.Empty;
        }

        public static string GetParam3(BlockItem item)
        {
            return string.Empty;
        }

        public static string GetParam4(BlockItem item)
        {
            return string.Empty;
        }

        public static string GetParamTitle1()
        {
            return string.Empty;
        }

        public static string GetParamTitle2()
        {
            return string.Empty;
        }

        public static string GetParamTitle3()
        {
            return string.Empty;
        }

        public static string GetParamTitle4()
        {
            return string.Empty;
        }

        /// <summary>
        /// Null until UpdateBlockItem; reading StopThisBlock before then throws
        /// NullReferenceException.
        /// </summary>
        private BlockItem currentItem;
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            RaiseAllPropertyChanged();
        }
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }
    }
}

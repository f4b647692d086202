using BlockEditor2.Common;
using System;

namespace BlockEditor2.ViewModel.Pages
{
    /// <summary>
    /// Page shown for a block whose code the current block version does not support. It offers
    /// only to delete the block.
    /// </summary>
    public class BlockSettingUnsupported : PageVMBase
    {
        /// <summary>
        /// Raised by DeleteCommand; the window deletes the selected block.
        /// </summary>
        public event Action DeleteUnsupported = null;

        private BlockItem currentItem = null;

        public DelegateCommand DeleteCommand { get; private set; }

        public BlockSettingUnsupported()
        {
            DeleteCommand = new DelegateCommand(() => DeleteUnsupported?.Invoke());
        }

        /// <summary>
        /// The unsupported code, e.g. "7Fh".
        /// </summary>
        public string Code
        {
            get { return currentItem == null ? string.Empty : currentItem.Block.Code.ToString("X2") + "h"; }
        }

        public override void ParameterChanged()
        {
        }

        public void UpdateBlockItem(BlockItem selected)
        {
            currentItem = selected;
            RaiseAllPropertyChanged();
        }
    }
}

/*
 * Edits a block's stop settings: Arg5_H is the stop flag, Arg5_L the run type and Arg1 the stop
 * mode of the selected item's Block. StopModeInformation is derived from StopMode, so the StopMode
 * setter raises a notice for both. Every setter keeps the same order: record undo, write the byte,
 * tell the item, then notify the view. Only the first of the four static summary slots is filled.
 */
using BlockEditor2.Attributes;
using BlockEditor2.Controls.BlockPageView;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting05h : PageVMBase
    {
        #region 傳入設定
        /// <summary>
        /// Assigned by UpdateBlockItem; all properties read it, so it has to be set first.
        /// </summary>
        private BlockItem currentItem;

        #endregion
        public bool StopThisBlock
        {
            get
            {
                // Zero reads as stop; any nonzero byte reads as not stopping, and the setter
                // stores only 0 or 1.
                if (currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                // Undo is recorded before Arg5_H is overwritten so the old value can be restored.
                UndoManager.Instance.Do(currentItem);
                if (value == true)
                    currentItem.Block.Arg5_H = 0;
                else
                    currentItem.Block.Arg5_H = 1;

                currentItem.ParameterChanged();
                OnPropertyChanged(() => StopThisBlock);
            }
        }
        /// <summary>
        /// The list holds only Sync, so the view can offer no other run type.
        /// </summary>
        public List<RunTypes> RunTypeItems => new List<RunTypes> { RunTypes.Sync };
        public RunTypes RunType
        {
            get { return (RunTypes)currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => RunType);
            }
        }
        public List<StopModes> StopModeItems => Enum.GetValues(typeof(StopModes)).Cast<StopModes>().ToList();
        public StopModes StopMode
        {
            get { return (StopModes)currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1 = (byte)value;
                currentItem.ParameterChanged();
                // StopModeInformation has no setter and is computed from Arg1, so without this
                // notice the view would keep the old text.
                OnPropertyChanged(() => StopModeInformation);
                OnPropertyChanged(() => StopMode);
            }
        }
        public string StopModeInformation
        {
            get
            {
                switch (StopMode)
                {
                    case StopModes.DecelerationStop:
                        return Resources.StopModeInfoDecelerationStop;
                    case StopModes.ImmediatelyStop:
                        return Resources.StopModeInfoImmediatelyStop;
                    // A byte matching neither stop mode gives no information text.
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Shows the stop mode label in the first summary slot; the other three slots stay empty.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((StopModes)item.Block.Arg1);
        }
        public static string GetParam2(BlockItem item)
        {
            return String.Empty;
        }
        public static string GetParam3(BlockItem item)
        {
            return String.Empty;
        }
        public static string GetParam4(BlockItem item)
        {
            return String.Empty;
        }
        public static string GetParamTitle1()
        {
            return Resources.StopMode;
        }
        public static string GetParamTitle2()
        {
            return  string.Empty;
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
        /// Replaces the edited item and raises every property so the page shows the new block.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            currentItem = selected;
            RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Refreshes all properties when the item's parameters change elsewhere.
        /// </summary>
        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }
    }
}

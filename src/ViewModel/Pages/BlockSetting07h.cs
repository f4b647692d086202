/*
 * Edits a block holding a time value: Arg7 keeps the time in milliseconds, Arg5_L the run type and
 * Arg5_H the stop flag of the selected item's Block. Time converts between int and the stored
 * unsigned value both ways, and its setter skips the undo step when nothing would change.
 * RunTypeInformation follows RunType, so the RunType setter raises both. The static summary fills
 * only its first slot, with the time and its unit.
 */
using BlockEditor2.Controls.BlockPageView;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting07h : PageVMBase
    {
        #region 傳入設定

        /// <summary>
        /// Assigned by UpdateBlockItem before any property is read.
        /// </summary>
        private BlockItem currentItem;
        #endregion
        public bool StopThisBlock
        {
            get
            {
                // Zero reads as stop; the setter writes only 0 or 1.
                if (currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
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
        /// Both run types are offered, each with its own information text.
        /// </summary>
        public List<RunTypes> RunTypeItems => Enum.GetValues(typeof(RunTypes)).Cast<RunTypes>().ToList();
        public RunTypes RunType
        {
            get { return (RunTypes)currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                // The information text is raised first, then ValuesChanged raises RunType itself.
                OnPropertyChanged(() => RunTypeInformation);
                ValuesChanged();
                currentItem.ParameterChanged();
            }
        }
        public string RunTypeInformation
        {
            get
            {
                switch (RunType)
                {
                    case RunTypes.Async:
                        return Resources.RunTypesAsyncInformation07hMsg;
                    case RunTypes.Sync:
                        return Resources.RunTypesSyncInformation07hMsg;
                    default:
                        return string.Empty;
                }
            }
        }
        public int Time
        {
            get
            {
                // Convert.ToInt32 throws OverflowException if Arg7 is above int.MaxValue.
                return Convert.ToInt32(currentItem.Block.Arg7);
            }
            set
            {
                // A negative value makes Convert.ToUInt32 throw here, before undo is taken or Arg7
                // changes; an equal value returns early so no undo step is recorded.
                if (currentItem.Block.Arg7 == Convert.ToUInt32(value))
                    return;
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7 = Convert.ToUInt32(value);
                currentItem.ParameterChanged();
                OnPropertyChanged(() => Time);
            }
        }
        public string TimeUint
        {
            get
            {
                return Resources.MillisecondUnit;
            }
        }

        public static string GetParam1(BlockItem item)
        {
            // Arg7 = 500 gives "500 " followed by the millisecond unit.
            return Convert.ToInt32(item.Block.Arg7) + " " + Resources.MillisecondUnit;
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
            return Resources.Time;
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
        /// Sets the item to edit and raises every property for it.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            currentItem = selected;
            RaiseAllPropertyChanged();
        }

        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }
        /// <summary>
        /// Raises only RunType; used by the RunType setter after its information text.
        /// </summary>
        private void ValuesChanged()
        {
            OnPropertyChanged(() => RunType);
        }
    }
}

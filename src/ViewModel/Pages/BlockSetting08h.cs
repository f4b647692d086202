/*
 * Edits six pin states kept in the high and low halves of three arguments: B_Ctrl1 and B_Ctrl2 use
 * Arg1_H and Arg1_L, B_Ctrl3 and B_Ctrl4 use Arg2_H and Arg2_L, and B_Ctrl5 and B_Ctrl6 use Arg3_H
 * and Arg3_L. Arg5_H and Arg5_L keep the stop flag and run type of the selected item's Block. Each
 * setter records undo first, writes one byte, tells the item and raises its own notice. The static
 * summary has six slots, one per control, in the same order.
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
    public class BlockSetting08h : PageVMBase
    {
        #region 傳入設定

        /// <summary>
        /// Assigned by UpdateBlockItem; each B_Ctrl property reads one byte of its Block.
        /// </summary>
        private BlockItem currentItem;
        #endregion
        public bool StopThisBlock
        {
            get
            {
                // Zero reads as stop; any nonzero byte reads false, and the setter writes 0 or 1.
                if (currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                // Undo comes before the write so the prior flag is kept.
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
        /// Both run types are offered for this block.
        /// </summary>
        public List<RunTypes> RunTypeItems => Enum.GetValues(typeof(RunTypes)).Cast<RunTypes>().ToList();
        public RunTypes RunType
        {
            get { return (RunTypes)currentItem.Block.Arg5_L; }
            set { UndoManager.Instance.Do(currentItem);
                // Here the page's notice is raised before the item is told of the change.
                currentItem.Block.Arg5_L = (byte)value;OnPropertyChanged(() => RunType);
                currentItem.ParameterChanged();
            }
        }
        /// <summary>
        /// One shared list of every PinStates value serves all six controls.
        /// </summary>
        public List<PinStates> PinStateItems => Enum.GetValues(typeof(PinStates)).Cast<PinStates>().ToList();
        public PinStates B_Ctrl1
        {
            // High byte of Arg1; B_Ctrl2 uses its low byte, so the two settings never overwrite
            // each other.
            get { return (PinStates)currentItem.Block.Arg1_H; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1_H = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => B_Ctrl1);
            }
        }
        public PinStates B_Ctrl2
        {
            // Low byte of Arg1, paired with B_Ctrl1 in the high byte.
            get { return (PinStates)currentItem.Block.Arg1_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1_L = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => B_Ctrl2);
            }
        }
        public PinStates B_Ctrl3
        {
            get { return (PinStates)currentItem.Block.Arg2_H; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg2_H = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => B_Ctrl3);
            }
        }
        public PinStates B_Ctrl4
        {
            get { return (PinStates)currentItem.Block.Arg2_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg2_L = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => B_Ctrl4);
            }
        }
        public PinStates B_Ctrl5
        {
            get { return (PinStates)currentItem.Block.Arg3_H; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg3_H = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => B_Ctrl5);
            }
        }
        public PinStates B_Ctrl6
        {
            get { return (PinStates)currentItem.Block.Arg3_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg3_L = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => B_Ctrl6);
            }
        }

        /// <summary>
        /// Each GetParam reads the same byte as the matching B_Ctrl property, so summary and editor
        /// show the same state.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((PinStates)item.Block.Arg1_H);
        }
        public static string GetParam2(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((PinStates)item.Block.Arg1_L);
        }
        public static string GetParam3(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((PinStates)item.Block.Arg2_H);
        }
        public static string GetParam4(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((PinStates)item.Block.Arg2_L);
        }
        /// <summary>
        /// Slots five and six cover the Arg3 pair that the four-slot pattern would leave out.
        /// </summary>
        public static string GetParam5(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((PinStates)item.Block.Arg3_H);
        }
        public static string GetParam6(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((PinStates)item.Block.Arg3_L);
        }
        /// <summary>
        /// Titles follow the same order as the GetParam slots, one per control.
        /// </summary>
        public static string GetParamTitle1()
        {
            return Resources.B_Ctrl1;
        }
        public static string GetParamTitle2()
        {
            return Resources.B_Ctrl2;
        }
        public static string GetParamTitle3()
        {
            return Resources.B_Ctrl3;
        }
        public static string GetParamTitle4()
        {
            return Resources.B_Ctrl4;
        }
        public static string GetParamTitle5()
        {
            return Resources.B_Ctrl5;
        }
        public static string GetParamTitle6()
        {
            return Resources.B_Ctrl6;
        }
        /// <summary>
        /// Switches to a new item and raises every property for it.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            currentItem = selected;
            RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Rereads all six pins and the flags after an outside change.
        /// </summary>
        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }
    }
}

/*
 * Edits one block's homing settings by reading and writing bytes of the selected item's Block:
 * Arg5_H is the stop flag, Arg5_L the run type, Arg1 the homing method and Arg4 the direction.
 * UpdateBlockItem must hand in the item before any property is read. Each setter records undo,
 * writes one byte, tells the item it changed and then raises its own notice. The static GetParam
 * and GetParamTitle methods give summary labels for any item without an instance.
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
    public class BlockSetting04h : PageVMBase
    {
        #region 傳入設定
        /// <summary>
        /// Set only by UpdateBlockItem; every getter and setter reads through it, so it must be
        /// assigned before the view binds.
        /// </summary>
        private BlockItem currentItem;
        #endregion

        public bool StopThisBlock
        {
            get
            {
                // Only zero means stop. Any other byte reads as false, so 2 gives false, while the
                // setter writes just 0 or 1.
                if (currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                // Called before the byte changes, so the undo step is taken while the item still
                // holds its old values.
                UndoManager.Instance.Do(currentItem);
                if (value == true)
                    currentItem.Block.Arg5_H = 0;
                else
                    currentItem.Block.Arg5_H = 1;

                // The item is told of the change before this page raises its own notice.
                currentItem.ParameterChanged();
                OnPropertyChanged(() => StopThisBlock);
            }
        }
        /// <summary>
        /// Offers only Sync, while RunType still shows whatever byte Arg5_L holds.
        /// </summary>
        public List<RunTypes> RunTypeItems => new List<RunTypes> { RunTypes.Sync };
        public RunTypes RunType
        {
            get { return (RunTypes)currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                OnPropertyChanged(() => RunType);
                currentItem.ParameterChanged();
            }
        }
        /// <summary>
        /// Builds a new list of every HomingMethods value on each read.
        /// </summary>
        public List<HomingMethods> HomingMethodItems => Enum.GetValues(typeof(HomingMethods)).Cast<HomingMethods>().ToList();
        public HomingMethods HomingMethod
        {
            get { return (HomingMethods)currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1 = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => HomingMethod);
            }
        }
        public List<Directions> DirectionItems => Enum.GetValues(typeof(Directions)).Cast<Directions>().ToList();
        public Directions Direction
        {
            get { return (Directions)currentItem.Block.Arg4; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg4 = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => Direction);
            }
        }
        /// <summary>
        /// Static so a label can be made for any item without this page; the byte is cast straight
        /// to the enum and is not checked here.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((HomingMethods)item.Block.Arg1);
        }
        public static string GetParam2(BlockItem item)
        {
            return  EnumDisplayNameAttribute.GetLabel((Directions)item.Block.Arg4);
        }
        /// <summary>
        /// Slots three and four are unused for this block and give empty text, as do their titles.
        /// </summary>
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
            return Resources.HomingMethod;
        }
        public static string GetParamTitle2()
        {
            return Resources.HomingDirection;
        }
        public static string GetParamTitle3()
        {
            return  string.Empty;
        }
        public static string GetParamTitle4()
        {
            return  string.Empty;
        }
        /// <summary>
        /// Swaps in the item to edit and refreshes every bound property at once.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            currentItem = selected;
            RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Rereads everything when the block's parameters change from outside this page.
        /// </summary>
        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }
    }
}

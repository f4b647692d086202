/*
 * Edits a jump block: Arg2_4 stores the index of the target block, shown to the user as a name
 * from BlockItemsSelections. UpdateBlockItem refreshes that name list before switching items, so
 * JumpTo reads from a current list. GetWarning and GetWarningString check the target against the
 * block parameters and the blocks supported for the current BlockVersion, one as a flag and one as
 * a message. JumpToError shows that message and is raised whenever the target changes. Run type is
 * limited to Async.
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
    public class BlockSetting09h : PageVMBase
    {
        #region 傳入設定

        /// <summary>
        /// Assigned by UpdateBlockItem after the name list is refreshed.
        /// </summary>
        private BlockItem currentItem;
        #endregion
        public bool StopThisBlock
        {
            get
            {
                // Zero reads as stop; the setter writes 0 for true and 1 for false.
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
        /// Only Async is offered, so the view cannot pick Sync for a jump.
        /// </summary>
        public List<RunTypes> RunTypeItems => new List<RunTypes> { RunTypes.Async };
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
        public List<string> BlockItems
        {
            get
            {
                // The names come from a shared instance, so every page reading it sees the same
                // list.
                return BlockItemsSelections.Instance.Blocks;
            }
        }
        public string JumpTo
        {
            get
            {
                // Arg2_4 is used straight as a position in the name list; index 2 shows the third
                // name.
                return BlockItems[currentItem.Block.Arg2_4];
               
            }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(currentItem);
                // IndexOf returns the first match, so if two blocks share a name the first one is
                // stored.
                currentItem.Block.Arg2_4 = (byte)BlockItems.IndexOf(value);
                currentItem.ParameterChanged();
                OnPropertyChanged(() => JumpTo);
                // The warning depends on Arg2_4, so it is raised after the target changes.
                OnPropertyChanged(() => JumpToError);

            }
        }
        public string JumpToError
        {
            get
            {
                return GetWarningString(currentItem);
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
            return  string.Empty;
        }
        public static string GetParamTitle3()
        {
            return string.Empty;
        }
        public static string GetParamTitle4()
        {
            return  string.Empty;
        }

        /// <summary>
        /// 回傳是否產生警告
        /// </summary>
        public static bool GetWarning(BlockItem item)
        {
            // Reads the block parameter list, not the name list, to decide what the target index
            // points at.
            var blocks = BlockEditorManager.Instance.Params.Blocks;
            var target = item.Block.Arg2_4;
            // Flags the same targets as GetWarningString: outside the list or unsupported too.
            var supportBlocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
            // The count check runs first so that blocks[target] is never read when the index is
            // past the end; with three blocks a target of 3 is flagged at once.
            if (target >= blocks.Count || !supportBlocks.Any(b => blocks[target].Code == (byte)b))
                return true;
            switch (blocks[target].Code)
            {                             
                // Empty slots and blocks 72h, 73h and 76h are treated as invalid targets even when
                // supported.
                case (byte)BlockItem.BlockFunctionTypes.Empty:
                case (byte)BlockItem.BlockFunctionTypes.Block72h:
                case (byte)BlockItem.BlockFunctionTypes.Block73h:
                case (byte)BlockItem.BlockFunctionTypes.Block76h:
                    return true;
                default:
                    return false;
            }

        }
        /// <summary>
        /// Gives the message form of GetWarning, empty text when the target is valid.
        /// </summary>
        public static string GetWarningString(BlockItem item)
        {
            var blocks = BlockEditorManager.Instance.Params.Blocks;
            var target = item.Block.Arg2_4;
            var supportBlocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
            // The || stops at the count check, so blocks[target] is read only for an index inside
            // the list.
            if (target >= blocks.Count || !supportBlocks.Any(b => blocks[target].Code == (byte)b))
            {
                //如果區塊不在允許區塊內
                return Resources.MsgErrorJumpBlockInvalid;
            }
            // Same four codes as in GetWarning, each giving the same invalid-jump message.
            switch (blocks[target].Code)
            {                             
                case (byte)BlockItem.BlockFunctionTypes.Empty:
                case (byte)BlockItem.BlockFunctionTypes.Block72h:
                case (byte)BlockItem.BlockFunctionTypes.Block73h:
                case (byte)BlockItem.BlockFunctionTypes.Block76h:
                    return Resources.MsgErrorJumpBlockInvalid;
                default:
                    return string.Empty;
            }
        }

        public void UpdateBlockItem(BlockItem selected)
        {
            // Refreshed before the item changes so JumpTo and its setter look up names in an
            // up-to-date list.
            BlockItemsSelections.Instance.UpdateBlocks();
            currentItem = selected;
            RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Raises every property, including JumpToError, when the block changes elsewhere.
        /// </summary>
        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }

        private void ValuesChanged()
        {
            OnPropertyChanged(() => RunType);
        }
    }
}

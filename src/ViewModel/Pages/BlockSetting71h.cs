/*
 * Edits one block of the 71h kind through bound properties, each of which reads or writes a field
 * of the selected item's Block and raises change notifications. UpdateBlockItem must run first,
 * because every property reads through currentItem, and it also rebuilds the TimeEnabled flag,
 * which is held here and not stored in the block. Most setters record an undo snapshot with
 * UndoManager before writing and then call the item's ParameterChanged. The static methods work
 * from a BlockItem alone: GetBlockWarningString checks the watched range and its nesting,
 * GetJumpWarningString checks the jump target, and GetWarning combines both.
 */
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting71h : PageVMBase
    {
        #region private components
        /// <summary>
        /// The block being edited, which stays null until UpdateBlockItem assigns it.
        /// </summary>
        private BlockItem currentItem;
        /// <summary>
        /// A UI-only flag for the time inputs; it starts true and is reset from ConditionType each
        /// time an item is selected.
        /// </summary>
        private bool timeEnabled = true;

        #endregion

        #region HighPriority
        /// <summary>
        /// Reads true only when Arg5_H is 0, and the setter writes 0 for true and 1 for false, so
        /// any other nonzero stored value also reads as false.
        /// </summary>
        public bool StopThisBlock
        {
            get
            {
                if (currentItem.Block.Arg5_H == 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // The snapshot is taken before the write so that undo restores the previous value.
                UndoManager.Instance.Do(currentItem);
                if (value)
                {
                    currentItem.Block.Arg5_H = 0;
                }
                else
                {
                    currentItem.Block.Arg5_H = 1;
                }
                currentItem.ParameterChanged();
                OnPropertyChanged(() => StopThisBlock);
            }
        }

        #endregion

        #region Conditions
        public List<ConditionTypes> ConditionItems
        {
            get => Enum.GetValues(typeof(ConditionTypes)).Cast<ConditionTypes>().ToList();
        }

        public ConditionTypes ConditionType
        {
            get { return (ConditionTypes)currentItem.Block.Arg5_L; }
            set
            {
                // An unchanged value returns before the undo snapshot is taken.
                if ((ConditionTypes)currentItem.Block.Arg5_L == value)
                {
                    return;
                }
                UndoManager.Instance.Do(currentItem);
                // Judgment clears the time and disables its inputs; assigning TimeValue goes
                // through its setter, which records its own undo snapshot when the stored time was
                // nonzero.
                if (value == ConditionTypes.Judgment)
                {
                    this.TimeValue = 0;
                    this.TimeEnabled = false;
                }
                else
                {
                    this.TimeEnabled = true;
                }
                currentItem.Block.Arg5_L = (byte)value;
                OnPropertyChanged(() => ConditionType);
                // TimeValue and TimeEnabled may change along with the condition, so all three are
                // announced.
                OnPropertyChanged(() => TimeValue);
                OnPropertyChanged(() => TimeEnabled);
                currentItem.ParameterChanged();
            }
        }

        public List<string> BlockItems
        {
            get => BlockItemsSelections.Instance.Blocks;
        }
        /// <summary>
        /// Arg6 holds the index of the first watched block in BlockItems, and the setter maps the
        /// chosen name back to that index.
        /// </summary>
        public string FirstBlock
        {
            get { return BlockItems[currentItem.Block.Arg6]; }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg6 = (byte)BlockItems.IndexOf(value);
                currentItem.ParameterChanged();
                OnPropertyChanged(() => FirstBlock);
                // The watched range starts at this block, so the range warning is refreshed too.
                OnPropertyChanged(() => BlockCountError);
            }
        }

        public List<BlockCountsTo15> BlockCountTo15Items
        {
            get => Enum.GetValues(typeof(BlockCountsTo15)).Cast<BlockCountsTo15>().ToList();
        }
        /// <summary>
        /// Arg1 holds how many consecutive blocks are watched, starting at Arg6.
        /// </summary>
        public BlockCountsTo15 BlockCountTo15
        {
            get { return (BlockCountsTo15)currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1 = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => BlockCountTo15);
                OnPropertyChanged(() => BlockCountError);
            }
        }

        public string BlockCountError
        {
            get => GetBlockWarningString(this.currentItem);
        }
        /// <summary>
        /// The value is stored as a single byte in Arg7_Byte0, so the cast keeps only the low eight
        /// bits (300 would store 44); the setter skips undo and notification when that byte is
        /// unchanged.
        /// </summary>
        public int TimeValue
        {
            get { return currentItem.Block.Arg7_Byte0; }
            set
            {
                if (currentItem.Block.Arg7_Byte0 != (byte)value)
                {

                    UndoManager.Instance.Do(currentItem);
                    currentItem.Block.Arg7_Byte0 = (byte)value;
                    OnPropertyChanged(() => TimeValue);
                    OnPropertyChanged(() => ActualTimeValue);
                }
            }
        }

        /// <summary>
        /// The displayed time is TimeValue multiplied by a timebase read from the parameter table
        /// at an offset chosen by TimeUint, with a zero timebase counted as 1: TimeValue 5 with
        /// timebase 10 shows 50, and with timebase 0 shows 5, each followed by the millisecond
        /// unit.
        /// </summary>
        public string ActualTimeValue
        {
            get
            {
                int timebaseValue = (int)BlockEditorManager.Instance.Params.GetParameterValue(60, 60 + (int)(TimeUint));
                timebaseValue = timebaseValue == 0 ? 1 : timebaseValue;
                return (TimeValue * timebaseValue).ToString() + " " + Resources.MillisecondUnit;
            }
        }
        public string TimeValueInformation
        {
            get { return Resources.TimeValueInformation; }
        }

        /// <summary>
        /// This value is not saved in the block, and the setter raises a notification even when the
        /// value is unchanged.
        /// </summary>
        public bool TimeEnabled
        {
            get
            {
                return timeEnabled;
            }
            set
            {
                this.timeEnabled = value;
                OnPropertyChanged(() => TimeEnabled);
            }
        }

        public List<TimeUints> TimeUintItems
        {
            get => Enum.GetValues(typeof(TimeUints)).Cast<TimeUints>().ToList();
        }
        /// <summary>
        /// The unit is kept in the two low bits of byte 3 of Arg7; changing it changes
        /// ActualTimeValue, so that property is notified as well.
        /// </summary>
        public TimeUints TimeUint
        {
            get { return (TimeUints)currentItem.Block.Arg7_Byte3_Bit1_0; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte3_Bit1_0 = (byte)value;
                OnPropertyChanged(() => TimeUint);
                OnPropertyChanged(() => ActualTimeValue);
            }
        }

        /// <summary>
        /// Arg2_4 holds the index of the block to jump to, looked up by name in BlockItems in the
        /// same way as FirstBlock.
        /// </summary>
        public string JumpTo
        {
            get { return BlockItems[currentItem.Block.Arg2_4]; }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg2_4 = (byte)Convert.ToUInt16(BlockItems.IndexOf(value));
                currentItem.ParameterChanged();
                OnPropertyChanged(() => JumpTo);
                OnPropertyChanged(() => JumpToError);
            }
        }
        public string JumpToError
        {
            get => GetJumpWarningString(this.currentItem);
        }
        #endregion

        #region Watch item parameter

        /// <summary>
        /// The last watched index is Arg6 + Arg1 - 1, so Arg6 2 with Arg1 3 names blocks 2 and 4;
        /// when that index passes the end of the list, the index is shown with the invalid-name
        /// text instead.
        /// </summary>
        public static string GetConditionString(BlockItem item)
        {
            string firstBlockName = BlockItemsSelections.Instance.Blocks[item.Block.Arg6];
            string lastBlockName = item.Block.Arg6 + item.Block.Arg1 - 1 < BlockItemsSelections.Instance.Blocks.Count
                        ? BlockItemsSelections.Instance.Blocks[item.Block.Arg6 + item.Block.Arg1 - 1]
                        : string.Format("{0} : {1}", item.Block.Arg6 + item.Block.Arg1 - 1, Resources.BlockItemNameInvalid);
            return "(IF " + firstBlockName + " to " + lastBlockName + ")";
        }
        /// <summary>
        /// This block type fills none of the four parameter texts or their titles, so each of these
        /// methods returns an empty string.
        /// </summary>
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
        /// 取得當前視窗類型的警示狀態，單純用來取得工具列背景上色狀態的。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool GetWarning(BlockItem item)
        {
            // The item counts as warned when either check returns a message.
            return GetJumpWarningString(item) != string.Empty || GetBlockWarningString(item) != string.Empty;
        }
        /// <summary>
        /// 取得當前視窗類型的錯誤字串，回傳空字串都為無誤。檢查範圍與監視點錯誤。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetBlockWarningString(BlockItem item)
        {
            // The checks run in order and the first failure wins: the range must fit in the block
            // list, every block in it must be 72h or 73h, and then validate walks the nested 72h
            // ranges.
            List<Block> blocks = BlockEditorManager.Instance.Params.Blocks;
            var first = item.Block.Arg6;
            var count = item.Block.Arg1;
            if (first + count > blocks.Count)
            {
                return Resources.MsgErrorWatchBlockOverflow;
            }
            // Blocks are picked by their position i, so this visits indices first through first +
            // count - 1.
            foreach (var b in blocks.Where((v, i) => first <= i && i < first + count))
            {
                if (b.Code == (byte)BlockItem.BlockFunctionTypes.Block73h || b.Code == (byte)BlockItem.BlockFunctionTypes.Block72h)
                {
                    continue;
                }
                return Resources.MsgErrorWatchBlockInvalid;
            }
            // These counters are shared by every recursive call of validate, so they total the 72h
            // and 73h blocks across the whole nested tree rather than per level.
            int count72h = 0;
            int count73h = 0;
            // The variable is declared as null first so that the lambda can call itself.
            Func<Block, int> validate = null;
            validate = (block) =>
            {
                //回傳值：0:正常、-1錯誤、-2超過深度、-3條件數過多
                if (count72h >= 5)
                {
                    return -2;
                }
                var f = block.Arg6;
                var c = block.Arg1;
                if (f + c > blocks.Count)
                {
                    return -1;
                }
                var range = blocks.Where((v, i) => f <= i && i < f + c);
                var result = 0;
                foreach (var b in range)
                {
                    if (b.Code == (byte)BlockItem.BlockFunctionTypes.Block73h)
                    {
                        count73h++;
                    }
                    else if (b.Code == (byte)BlockItem.BlockFunctionTypes.Block72h)
                    {
                        count72h++;
                        // A nested failure stops this level's loop and is passed up unchanged.
                        result = validate(b);
                        if (result == 0)
                        {
                            continue;
                        }
                        break;
                    }
                    else
                    {
                        result = -1;
                        break;
                    }
                }
                //全域部分
                if (count73h >= 9)
                {
                    return -3;
                }
                return result;
            };
            // The walk starts from the edited block itself, so its own range is read again and its
            // 73h blocks count toward the limit.
            var error = validate(item.Block);
            switch (error)
            {
                case -1:
                    return Resources.MsgErrorWatchBlockInvalid;
                case -2:
                    return Resources.MsgErrorWatchBlockMaxCombination;
                case -3:
                    return Resources.MsgErrorWatchBlockMaxCondition;
            }

            return string.Empty;
        }
        /// <summary>
        /// 取得當前視窗類型的錯誤字串，回傳空字串都為無誤。檢查跳轉目標錯誤。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetJumpWarningString(BlockItem item)
        {
            List<Block> blocks = BlockEditorManager.Instance.Params.Blocks;
            var jump = item.Block.Arg2_4;
            var supportedBlocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
            // A target outside the block list is reported like an unsupported one.
            if (jump >= blocks.Count || !supportedBlocks.Any(b => blocks[jump].Code == (byte)b))
            {
                return Resources.MsgErrorJumpBlockInvalid;
            }
            // Even when supported, an empty block or a 72h, 73h or 76h block is refused as a
            // target.
            switch (blocks[jump].Code)
            {
                case (byte)BlockItem.BlockFunctionTypes.Empty:
                case (byte)BlockItem.BlockFunctionTypes.Block72h:
                case (byte)BlockItem.BlockFunctionTypes.Block73h:
                case (byte)BlockItem.BlockFunctionTypes.Block76h:
                    return Resources.MsgErrorJumpBlockInvalid;
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Must run before any property is read; TimeEnabled is derived from the stored condition
        /// so that a Judgment block opens with its time inputs disabled, and then every binding is
        /// refreshed.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            if (this.ConditionType == ConditionTypes.Judgment)
            {
                this.TimeEnabled = false;
            }
            else
            {
                this.TimeEnabled = true;
            }
            this.RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Any outside parameter change re-raises all properties, so warnings and block names are
        /// read again.
        /// </summary>
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }

    }
}

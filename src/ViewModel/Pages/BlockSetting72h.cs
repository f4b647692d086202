/*
 * Edits one block of the 72h kind, which names a range of watched blocks, a KEEP or TURN setting,
 * an operation with the previous block and a time. UpdateBlockItem must set the item before any
 * property is read. Setters mostly take an undo snapshot, write a Block field and call the item's
 * ParameterChanged, and changes to the watched range also raise UpdateWatchItems. The static
 * methods build display strings from a BlockItem and validate the nested range under a depth
 * limit, and GetWarning reuses that check.
 */
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting72h : PageVMBase
    {
        /// <summary>
        /// Raised after FirstBlock or BlockCountTo15 changes, because those alter which blocks are
        /// watched; nothing happens when there is no subscriber.
        /// </summary>
        public event Action UpdateWatchItems = null;
        #region private components
        private BlockItem currentItem;

        #endregion

        #region LogicalOperation
        public List<SelfLosicals> SelfLosicalItems
        {
            get => Enum.GetValues(typeof(SelfLosicals)).Cast<SelfLosicals>().ToList();
        }

        /// <summary>
        /// Stored in Arg5_L; GetConditionString adds the Not text for any value other than KEEP.
        /// </summary>
        public SelfLosicals SelfLosical
        {
            get { return (SelfLosicals)currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => SelfLosical);
                OnPropertyChanged(() => SelfLosicalInformation);
            }
        }
        /// <summary>
        /// Only KEEP and TURN have help text, and any other value shows an empty string.
        /// </summary>
        public string SelfLosicalInformation
        {
            get
            {
                switch (SelfLosical)
                {
                    case SelfLosicals.KEEP:
                        return Resources.SelfLosicalKeepInfomationMsg;
                    case SelfLosicals.TURN:
                        return Resources.SelfLosicalTurnInfomationMsg;
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion

        #region DescriptionCommand
        public List<PreviousLosicalOperations> PreviousLosicalOperationItems
        {
            get => Enum.GetValues(typeof(PreviousLosicalOperations)).Cast<PreviousLosicalOperations>().ToList();
        }

        /// <summary>
        /// Stored in Arg5_H; GetPreviousLosicalOperationString shows AND only for the AND value and
        /// OR for anything else.
        /// </summary>
        public PreviousLosicalOperations PreviousLosicalOperation
        {
            get { return (PreviousLosicalOperations)currentItem.Block.Arg5_H; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_H = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => PreviousLosicalOperation);
            }
        }
        public string PreviousLosicalOperationInformation
        {
            get { return Resources.PreviousLosicalOperationInfomationMsg; }
        }
        public List<string> BlockItems
        {
            get => BlockItemsSelections.Instance.Blocks;
        }
        /// <summary>
        /// Arg6 indexes BlockItems; the setter also refreshes the range error and raises
        /// UpdateWatchItems.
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
                OnPropertyChanged(() => BlockCountTo15Error);
                this.UpdateWatchItems?.Invoke();
            }
        }

        public List<BlockCountsTo15> BlockCountTo15Items
        {
            get => Enum.GetValues(typeof(BlockCountsTo15)).Cast<BlockCountsTo15>().ToList();
        }
        /// <summary>
        /// Arg1 is the number of watched blocks, starting at Arg6.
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
                OnPropertyChanged(() => BlockCountTo15Error);
                this.UpdateWatchItems?.Invoke();
            }
        }

        public string BlockCountTo15Error
        {
            get => GetBlockCountTo15Error(this.currentItem);
        }
        #endregion

        #region  Result

        /// <summary>
        /// The value is stored as one byte in Arg7_Byte0, so only its low eight bits are kept; an
        /// unchanged byte skips undo and notification.
        /// </summary>
        public int TimeValueTRUE
        {
            get { return currentItem.Block.Arg7_Byte0; }
            set
            {
                if (currentItem.Block.Arg7_Byte0 != (byte)value)
                {

                    UndoManager.Instance.Do(currentItem);
                    currentItem.Block.Arg7_Byte0 = (byte)value;
                    OnPropertyChanged(() => TimeValueTRUE);
                    OnPropertyChanged(() => ActualTimeValueTRUE);
                }
            }
        }

        public List<TimeUints> TimeUintItems
        {
            get => Enum.GetValues(typeof(TimeUints)).Cast<TimeUints>().ToList();
        }
        /// <summary>
        /// The unit is kept in the two low bits of byte 3 of Arg7 and selects which timebase
        /// ActualTimeValueTRUE multiplies by.
        /// </summary>
        public TimeUints TimeUintTRUE
        {
            get { return (TimeUints)currentItem.Block.Arg7_Byte3_Bit1_0; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte3_Bit1_0 = (byte)value;
                OnPropertyChanged(() => TimeUintTRUE);
                OnPropertyChanged(() => ActualTimeValueTRUE);
            }
        }

        /// <summary>
        /// TimeValueTRUE is multiplied by the timebase read for TimeUintTRUE, with a zero timebase
        /// counted as 1: a value of 4 with timebase 100 shows 400 followed by the millisecond unit.
        /// </summary>
        public string ActualTimeValueTRUE
        {
            get
            {
                int timebaseValue = (int)BlockEditorManager.Instance.Params.GetParameterValue(60, 60 + (int)(TimeUintTRUE));
                timebaseValue = timebaseValue == 0 ? 1 : timebaseValue;
                return (TimeValueTRUE * timebaseValue).ToString() + " " + Resources.MillisecondUnit;
            }
        }

        #endregion
        #region Watch item parameter

        /// <summary>
        /// The text is joined from resource pieces for IF, Not, To and End; with Arg6 0 and Arg1 4
        /// it names blocks 0 and 3, and an end index past the list shows the index with the
        /// invalid-name text.
        /// </summary>
        public static string GetConditionString(BlockItem item)
        {
            string negative;
            string firstBlockName = BlockItemsSelections.Instance.Blocks[item.Block.Arg6];
            string lastBlockName = item.Block.Arg6 + item.Block.Arg1 - 1 < BlockItemsSelections.Instance.Blocks.Count
                        ? BlockItemsSelections.Instance.Blocks[item.Block.Arg6 + item.Block.Arg1 - 1]
                        : string.Format("{0} : {1}", item.Block.Arg6 + item.Block.Arg1 - 1, Resources.BlockItemNameInvalid);
            if (item.Block.Arg5_L == (byte)SelfLosicals.KEEP)
            {
                negative = string.Empty;
            }
            else
            {
                negative = Resources.ParamConditionsNot;
            }
            return Resources.ParamConditionsIf + negative + firstBlockName + Resources.ParamConditionsTo + lastBlockName + Resources.ParamConditionsEnd;
        }
        /// <summary>
        /// No extra parameters are shown for this block type, so these methods return empty
        /// strings.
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
        /// Text is returned only when a previous block exists and is 72h, 73h or 76h; the first
        /// block, or one that follows any other kind, gets an empty string.
        /// </summary>
        public static string GetPreviousLosicalOperationString(BlockItem item)
        {
            if (item.Block.Index == 0)
            {
                return string.Empty;
            }
            Block preBlock = BlockEditorManager.Instance.Params.Blocks[item.Block.Index - 1];
            if (preBlock.Code == (byte)BlockItem.BlockFunctionTypes.Block72h || preBlock.Code == (byte)BlockItem.BlockFunctionTypes.Block73h || preBlock.Code == (byte)BlockItem.BlockFunctionTypes.Block76h)
            {
                if (item.Block.Arg5_H == (byte)PreviousLosicalOperations.AND)
                {
                    return Resources.PreviousLosicalOperationAND;
                }
                return Resources.PreviousLosicalOperationOR;
            }
            return string.Empty;
        }

        /// <summary>
        /// 取得當前視窗類型的錯誤字串，回傳空字串都為無誤。檢查範圍與監視點錯誤。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetBlockCountTo15Error(BlockItem item)
        {
            // Only this top-level overflow gets its own message; the same check on nested ranges
            // inside validate reports the general invalid message.
            List<Block> blocks = BlockEditorManager.Instance.Params.Blocks;
            var first = item.Block.Arg6;
            var count = item.Block.Arg1;
            if (first + count > blocks.Count)
            {
                return Resources.MsgErrorWatchBlockOverflow;
            }
            Func<Block, int, int> validate = null;
            // Depth is counted along one path of nesting: the edited block is lv 0, a 72h in its
            // range is lv 1, one inside that is lv 2, and a 72h reached at lv 3 returns -2. A 72h
            // whose range includes itself also ends here after three steps.
            validate = (block, lv) =>
            {
                //lv：group連動深度。lv=0是正常deep；lv=1是group中；lv=2是內層group
                //回傳值：0:正常、-1錯誤、-2超過深度
                if (lv >= 3)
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
                    // 73h blocks are accepted without further checks, and unlike the 71h check
                    // their number is not limited.
                    if (b.Code == (byte)BlockItem.BlockFunctionTypes.Block73h)
                    {
                        continue;
                    }
                    if (b.Code == (byte)BlockItem.BlockFunctionTypes.Block72h)
                    {
                        // A nested failure ends this level's loop and is returned unchanged, so
                        // the first error found decides the message.
                        result = validate(b, lv + 1);
                        if (result == 0)
                        {
                            continue;
                        }
                        break;
                    }
                    // Any block in the range that is neither 72h nor 73h, including an empty one,
                    // makes the range invalid.
                    result = -1;
                    break;
                }
                return result;
            };
            var error = validate(item.Block, 0);
            switch (error)
            {
                case -1:
                    return Resources.MsgErrorWatchBlockInvalid;
                case -2:
                    return Resources.MsgErrorWatchBlockMaxCombination;
            }
            return string.Empty;
        }

        /// <summary>
        /// 取得當前視窗類型的警示狀態，單純用來取得工具列背景上色狀態的。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool GetWarning(BlockItem item)
        {
            // Only the range check decides the warning, because this block has no jump target to
            // check.
            return GetBlockCountTo15Error(item) != string.Empty;
        }
        #endregion

        /// <summary>
        /// Must be called before any property is read; all bindings are refreshed afterwards.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            this.RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Re-raises all properties so that error texts and block names follow outside changes.
        /// </summary>
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }
    }
}

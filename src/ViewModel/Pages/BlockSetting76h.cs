/*
 * Edits one condition block that watches a range of blocks, starting at index Arg6 and spanning
 * Arg1 blocks. Arg5_L holds KEEP or TURN, which decides whether the condition text is negated, and
 * Arg5_H holds the AND or OR that joins it to the block before it. TRUE and FALSE timers are
 * stored in Arg7 as in the entry-destination page. Changes to the range raise BlockCountTo15Error
 * and then the UpdateWatchItems event. GetBlockCountTo15Error limits how deeply 76h ranges may
 * nest and requires every watched block to be 73h or 76h.
 */
using BlockEditor2.Attributes;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting76h : PageVMBase
    {
        /// <summary>
        /// Null until UpdateBlockItem runs, and every instance property dereferences it.
        /// </summary>
        private BlockItem currentItem;

        /// <summary>
        /// Lists every SelfLosicals member and builds a new list on each read.
        /// </summary>
        public List<SelfLosicals> SelfLosicalItems => Enum.GetValues(typeof(SelfLosicals)).Cast<SelfLosicals>().ToList();
        public SelfLosicals SelfLosical 
        {
            get
            {
                return (SelfLosicals)currentItem.Block.Arg5_L;
            }
            set 
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => SelfLosical);
                // The information text depends on this byte, so it is refreshed with it.
                OnPropertyChanged(() => SelfLosicalInformation);
            }
        }

        public string SelfLosicalInformation
        {
            get
            {
                // Only KEEP and TURN have a message, and any other value gives the empty string.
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

        public List<PreviousLosicalOperations> PreviousLosicalOperationItems => Enum.GetValues(typeof(PreviousLosicalOperations)).Cast<PreviousLosicalOperations>().ToList();
        public PreviousLosicalOperations PreviousLosicalOperation
        {
            get
            {
                // Arg5_H is also read by GetPreviousLosicalOperationString, which shows this
                // choice only when the previous block is a condition block.
                return (PreviousLosicalOperations)currentItem.Block.Arg5_H;
            }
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
            get
            {
                // The same message is returned whatever operation is selected.
                return Resources.PreviousLosicalOperationInfomationMsg;
            }
        }


        public List<string> BlockItems => BlockItemsSelections.Instance.Blocks;
        public string FirstBlock
        {
            get
            {
                // Arg6 must be a valid index into BlockItems.
                return BlockItems[currentItem.Block.Arg6];
            }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(currentItem);
                // IndexOf returns the first match, so when names repeat the earliest index is
                // stored.
                currentItem.Block.Arg6 = (byte)BlockItems.IndexOf(value);
                currentItem.ParameterChanged();

                OnPropertyChanged(() => FirstBlock);
                OnPropertyChanged(() => BlockCountTo15Error);
                // Raised only after the property notices. The null-conditional call does nothing
                // when there are no subscribers.
                UpdateWatchItems?.Invoke();
            }

        }

        public List<BlockCountsTo15> BlockCountTo15Items => Enum.GetValues(typeof(BlockCountsTo15)).Cast<BlockCountsTo15>().ToList();
        public BlockCountsTo15 BlockCountTo15 
        {
            get
            {
                // Arg1 is used directly as the length of the watched range by validation and by
                // GetConditionString.
                return (BlockCountsTo15)currentItem.Block.Arg1;
            }
            set 
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1 = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => BlockCountTo15);
                OnPropertyChanged(() => BlockCountTo15Error);
                // Raised after every range change, as in the FirstBlock setter.
                UpdateWatchItems?.Invoke();
            }
        }
        public string BlockCountTo15Error
        {
            get
            {
                return GetBlockCountTo15Error(currentItem);
            }
        }


        public int TimeValueTRUE
        {
            get 
            {
                return currentItem.Block.Arg7_Byte0;
            }
            set 
            {
                // The comparison is made after truncating to a byte, so an unchanged value adds no
                // undo entry. For example, 256 stores 0, and 300 stores 44.
                if (currentItem.Block.Arg7_Byte0 == (byte)value) return;
                
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte0 = (byte)value;
                OnPropertyChanged(() => TimeValueTRUE);
                OnPropertyChanged(() => ActualTimeValueTRUE);
            }
        }
        public List<TimeUints> TimeUintItems => Enum.GetValues(typeof(TimeUints)).Cast<TimeUints>().ToList();
        public TimeUints TimeUintTRUE 
        {
            get 
            {
                // The TRUE unit is in bits 1 to 0 of Arg7 byte 3, and the FALSE unit in bits 3 to
                // 2.
                return (TimeUints)currentItem.Block.Arg7_Byte3_Bit1_0;
            }
            set 
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte3_Bit1_0 = (byte)value;

                OnPropertyChanged(() => TimeUintTRUE);
                OnPropertyChanged(() => ActualTimeValueTRUE);
            }
        }
        public string ActualTimeValueTRUE
        {
            get
            {
                // A base of 0 from the parameter table is treated as 1. For example, a count of 20
                // with a base of 10 gives 200 followed by the millisecond unit.
                int timebase = (int)BlockEditorManager.Instance.Params.GetParameterValue(0x3C, 0x3C + (int)TimeUintTRUE);
                timebase = timebase == 0 ? 1 : timebase;
                return (TimeValueTRUE * timebase).ToString() + ' ' + Resources.MillisecondUnit;
            }
        }

        public int TimeValueFALSE
        {
            get
            {
                return currentItem.Block.Arg7_Byte1;
            }
            set
            {
                if (currentItem.Block.Arg7_Byte1 == (byte)value) return;

                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte1 = (byte)value;
                OnPropertyChanged(() => TimeValueFALSE);
                OnPropertyChanged(() => ActualTimeValueFALSE);
            }
        }
        public TimeUints TimeUintFALSE
        {
            get
            {
                return (TimeUints)currentItem.Block.Arg7_Byte3_Bit3_2;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte3_Bit3_2 = (byte)value;

                OnPropertyChanged(() => TimeUintFALSE);
                OnPropertyChanged(() => ActualTimeValueFALSE);
            }
        }
        public string ActualTimeValueFALSE
        {
            get
            {
                // Same computation as the TRUE side, using TimeUintFALSE and Arg7 byte 1.
                int timebase = (int)BlockEditorManager.Instance.Params.GetParameterValue(0x3C, 0x3C + (int)TimeUintFALSE);
                timebase = timebase == 0 ? 1 : timebase;
                return (TimeValueFALSE * timebase).ToString() + ' ' + Resources.MillisecondUnit;
            }
        }

        public static string GetConditionString(BlockItem item)
        {
            string firstblockname = BlockItemsSelections.Instance.Blocks[item.Block.Arg6];
            // The end is index Arg6 + Arg1 - 1. For example, Arg6 2 and Arg1 3 end at index 4, and
            // an index past the list shows that number with the invalid-name resource.
            string endblockname = item.Block.Arg6 + item.Block.Arg1 - 1 < BlockItemsSelections.Instance.Blocks.Count ?
                BlockItemsSelections.Instance.Blocks[item.Block.Arg6 + item.Block.Arg1 - 1] :
                string.Format("{0} : {1}", item.Block.Arg6 + item.Block.Arg1 - 1, Resources.BlockItemNameInvalid);

            // Only KEEP leaves out the negation, so TURN or any other byte in Arg5_L adds
            // ParamConditionsNot before the first name.
            string notString = item.Block.Arg5_L == (byte)SelfLosicals.KEEP ? string.Empty : Resources.ParamConditionsNot;

            return Resources.ParamConditionsIf + notString + firstblockname + Resources.ParamConditionsTo + endblockname + Resources.ParamConditionsEnd;
        }
        /// <summary>
        /// This block fills none of the parameter columns or their titles.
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
        /// Returns the AND or OR text joining this condition to the one before it, or the empty
        /// string when there is no such link.
        /// </summary>
        public static string GetPreviousLosicalOperationString(BlockItem item)
        {
            // The first block has no predecessor.
            if (item.Block.Index == 0) return string.Empty;

            // Block.Index is used as the position in Params.Blocks, so the predecessor is the
            // entry just before it.
            Block previousBlock = BlockEditorManager.Instance.Params.Blocks[item.Block.Index - 1];
            // The link is shown only when the predecessor is a 72h, 73h or 76h block.
            if (previousBlock.Code ==     (int)BlockItem.BlockFunctionTypes.Block72h ||
                previousBlock.Code ==     (int)BlockItem.BlockFunctionTypes.Block73h ||
                previousBlock.Code == (int)BlockItem.BlockFunctionTypes.Block76h)
            {
                // Only an exact match with AND shows the AND text, and any other byte in Arg5_H
                // shows OR.
                return item.Block.Arg5_H == (byte)PreviousLosicalOperations.AND ? Resources.PreviousLosicalOperationAND : Resources.PreviousLosicalOperationOR;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Returns an error message, or the empty string when the range and every nested 76h range
        /// pass the checks.
        /// </summary>
        public static string GetBlockCountTo15Error(BlockItem item)
        {
            var blocks = BlockEditorManager.Instance.Params.Blocks;
            byte first = item.Block.Arg6;
            byte count = item.Block.Arg1;
            // The bounds are checked against Params.Blocks. For example, first 12 and count 5 with
            // 16 blocks gives 17 > 16, which is an overflow.
            if (first + count > blocks.Count)
            {
                return Resources.MsgErrorWatchBlockOverflow;
            }

            // Declared null first so that the lambda can recurse through this variable. lv is the
            // nesting depth, and the item itself starts at 0.
            Func<Block, int, int> validate = null;
            validate =
                (Block block, int lv) =>
                {
                    // The item at depth 0, a nested 76h at 1 and one nested in that at 2 are
                    // allowed, and a third level of nesting returns -2. A range that leads back to
                    // itself also ends here after three nested visits.
                    if (3 <= lv) return -2;

                    byte blockFirst = block.Arg6;
                    byte blockCount = block.Arg1;
                    var targetblocks = blocks.Where((v, i) => blockFirst <= i && i < blockFirst + blockCount);
                    // Where is deferred, so this bounds check still runs before the range is
                    // enumerated.
                    if (blockFirst + blockCount > blocks.Count) return -1;

                    int ret = 0;
                    foreach (var targetblock in targetblocks)
                    { 
                        // 73h members are accepted with no count or limit.
                        if (targetblock.Code == (int)BlockItem.BlockFunctionTypes.Block73h)
                        {
                            continue;
                        }
                        else if (targetblock.Code == (int)BlockItem.BlockFunctionTypes.Block76h)
                        {
                            // The first non-zero result from a deeper level stops this loop and is
                            // passed up.
                            ret = validate(targetblock, lv + 1);
                            if (ret == 0) continue;
                            else break;
                        }
                        else
                        {
                            // Any code other than 73h or 76h makes the range invalid.
                            ret = -1;
                            break;
                        }
                    }
                    return ret;
                };

            int result = validate(item.Block, 0);
            // Only -1 and -2 can occur here, and 0 maps to the empty string.
            switch (result)
            {
                case -1:
                    return Resources.MsgErrorWatchBlockInvalid;
                case -2:
                    return Resources.MsgErrorWatchBlockMax15Combination;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// True whenever GetBlockCountTo15Error returns anything but the empty string.
        /// </summary>
        public static bool GetWarning(BlockItem item)
        {
            return GetBlockCountTo15Error(item) != string.Empty;
        }

        /// <summary>
        /// Raised by the FirstBlock and BlockCountTo15 setters after the watched range changes.
        /// </summary>
        public event Action UpdateWatchItems = null;
        /// <summary>
        /// Swaps the edited item and raises change for every property. It does not raise
        /// UpdateWatchItems.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            RaiseAllPropertyChanged();
        }
        /// <summary>
        /// Re-reads every property after the item's parameters change.
        /// </summary>
        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }
    }
}

/*
 * Edits one block that watches a range of other blocks, starting at index Arg6 and spanning Arg1
 * blocks. It also holds an entry destination in Arg2, a stop flag and a run type in Arg5, and TRUE
 * and FALSE timers whose counts sit in Arg7 bytes 0 and 1 and whose units share Arg7 byte 3.
 * Setters call UndoManager.Instance.Do before writing a byte. Range changes also refresh
 * BlockCountTo15Error, which GetBlockCountTo15Error computes by walking the range and any nested
 * 76h ranges under shared counters. Static methods render the condition text, the parameter
 * columns and a warning flag for any BlockItem.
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
    public class BlockSetting75h : PageVMBase
    {
        /// <summary>
        /// Null until UpdateBlockItem runs, and every instance property dereferences it.
        /// </summary>
        private BlockItem currentItem;

        public bool StopThisBlock
        {
            get
            {
                // Only 0 reads as stopped, and the setter writes only 0 or 1.
                if (currentItem.Block.Arg5_H == 0)
                {
                    return true;
                }
                else return false;
            }
            set
            {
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
        /// <summary>
        /// Only Async is offered, though the getter returns whatever byte Arg5_L holds.
        /// </summary>
        public List<RunTypes> RunTypeItems => new List<RunTypes>() { RunTypes.Async };

        public RunTypes RunType
        {
            get
            {
                return (RunTypes)currentItem.Block.Arg5_L;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => RunType);
            }
        }
        /// <summary>
        /// Arg6 is an index into this shared name list, so FirstBlock shows whatever name sits at
        /// that position.
        /// </summary>
        public List<string> BlockItems => BlockItemsSelections.Instance.Blocks;
        public List<EntryDestinations> EntryDestinationItems => Enum.GetValues(typeof(EntryDestinations)).Cast<EntryDestinations>().ToList();
        public EntryDestinations EntryDestination
        {
            get
            {
                return (EntryDestinations)currentItem.Block.Arg2;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg2 = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => EntryDestination);
            }
        }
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
                // The error text depends on Arg6, so it is refreshed along with it.
                OnPropertyChanged(() => BlockCountTo15Error);
            }

        }

        public List<BlockCountsTo15> BlockCountTo15Items => Enum.GetValues(typeof(BlockCountsTo15)).Cast<BlockCountsTo15>().ToList();
        /// <summary>
        /// Arg1 is used directly as the length of the watched range by validation and by
        /// GetConditionString.
        /// </summary>
        public BlockCountsTo15 BlockCountTo15
        {
            get
            {
                return (BlockCountsTo15)currentItem.Block.Arg1;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1 = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => BlockCountTo15);
                OnPropertyChanged(() => BlockCountTo15Error);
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
                // undo entry. For example, 256 becomes 0 and is ignored when 0 is stored, while
                // 300 stores 44.
                if (currentItem.Block.Arg7_Byte0 == (byte)value) return;

                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg7_Byte0 = (byte)value;
                OnPropertyChanged(() => TimeValueTRUE);
                OnPropertyChanged(() => ActualTimeValueTRUE);
            }
        }
        public List<TimeUints> TimeUintItems => Enum.GetValues(typeof(TimeUints)).Cast<TimeUints>().ToList();
        /// <summary>
        /// The TRUE unit lives in bits 1 to 0 of Arg7 byte 3 and the FALSE unit in bits 3 to 2, so
        /// both share one byte.
        /// </summary>
        public TimeUints TimeUintTRUE
        {
            get
            {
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
                // Gets the base for the chosen unit by calling GetParameterValue with 0x3C and
                // 0x3C plus the unit index. A base of 0 is treated as 1, so the raw count still
                // shows. For example, a count of 10 with a base of 100 gives 1000 followed by the
                // millisecond unit.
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
            // The end name is the entry at Arg6 + Arg1 - 1. For example, Arg6 3 and Arg1 4 end at
            // index 6. If the list holds only 5 names, the text becomes "6 : " followed by the
            // invalid-name resource.
            string firstblockname = BlockItemsSelections.Instance.Blocks[item.Block.Arg6];
            string endblockname = item.Block.Arg6 + item.Block.Arg1 - 1 < BlockItemsSelections.Instance.Blocks.Count ?
                BlockItemsSelections.Instance.Blocks[item.Block.Arg6 + item.Block.Arg1 - 1] :
                string.Format("{0} : {1}", item.Block.Arg6 + item.Block.Arg1 - 1, Resources.BlockItemNameInvalid);

            return Resources.ParamConditionsIf + firstblockname + Resources.ParamConditionsTo + endblockname + Resources.ParamConditionsEnd;
        }
        /// <summary>
        /// Only the first column has content, the display label of the entry destination. The other
        /// columns and their titles are empty.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((EntryDestinations)item.Block.Arg2);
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
            return Resources.RegistrationDestination;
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
        /// Returns an error message, or the empty string when the range and everything nested under
        /// it passes. The checks run in order: overflow, direct members, then the recursive limits.
        /// </summary>
        public static string GetBlockCountTo15Error(BlockItem item)
        {
            int count76h = 0;
            int count73h = 0;
            var blocks = BlockEditorManager.Instance.Params.Blocks;
            byte first = item.Block.Arg6;
            byte count = item.Block.Arg1;
            // The bounds are checked against Params.Blocks, not against the name list used for
            // display. For example, first 10 and count 6 with 15 blocks gives 16 > 15, which is an
            // overflow.
            if (first + count > blocks.Count)
            {
                return Resources.MsgErrorWatchBlockOverflow;
            }
            // Every block directly in the range must be 73h or 76h. The first block of any other
            // code returns the invalid message before any counting starts.
            foreach (var targetblock in blocks.Where((v, i) => first <= i && i < first + count))
            {
                if (targetblock.Code == (int)BlockItem.BlockFunctionTypes.Block73h ||
                    targetblock.Code == (int)BlockItem.BlockFunctionTypes.Block76h)
                {
                    continue;
                }
                else
                {
                    return Resources.MsgErrorWatchBlockInvalid;
                }
            }

            // Assigned null first so that the lambda can call itself through this variable.
            Func<Block, int> validate = null;
            validate =
                (Block block) =>
                {
                    // count76h counts every 76h reached at any depth, not the item itself, and
                    // entering a fifth returns -2. Because the counter grows on each visit, a
                    // range that leads back to itself also stops here instead of recursing without
                    // end.
                    if (5 <= count76h) return -2;

                    byte blockFirst = block.Arg6;
                    byte blockCount = block.Arg1;
                    var targetblocks = blocks.Where((v, i) => blockFirst <= i && i < blockFirst + blockCount);
                    // Where is deferred, so this bounds check still runs before the range is
                    // enumerated.
                    if (blockFirst + blockCount > blocks.Count) return -1;

                    int ret = 0;
                    foreach (var targetblock in targetblocks)
                    {
                        if (targetblock.Code == (int)BlockItem.BlockFunctionTypes.Block73h)
                        {
                            // Each 73h reached is counted, including one reached again through
                            // another nested range.
                            count73h++;
                            continue;
                        }
                        else if (targetblock.Code == (int)BlockItem.BlockFunctionTypes.Block76h)
                        {
                            count76h++;
                            // The first non-zero result from a nested range stops this loop and is
                            // passed up.
                            ret = validate(targetblock);
                            if (ret == 0) continue;
                            else break;
                        }
                        else
                        {
                            ret = -1;
                            break;
                        }
                    }
                    // This check runs after the loop at every level, so nine or more 73h blocks
                    // seen so far turn any result into -3, even a -1 or -2 from deeper down.
                    if (9 <= count73h) return -3;
                    return ret;
                };

            int result = validate(item.Block);
            // Maps -1, -2 and -3 to messages, and maps 0 to the empty string.
            switch (result)
            {
                case -1:
                    return Resources.MsgErrorWatchBlockInvalid;
                case -2:
                    return Resources.MsgErrorWatchBlockMax15Combination;
                case -3:
                    return Resources.MsgErrorWatchBlockMaxCondition;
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
        /// Swaps the edited item and raises change for every property.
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

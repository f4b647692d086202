/*
 * Edits a block that watches a range of other blocks, names a block to jump to and holds a time
 * value, and reports when the range or the jump target is invalid. Block positions are stored as
 * byte indexes into BlockItemsSelections.Instance.Blocks, a list of names, and the static warning
 * methods check them against BlockEditorManager.Instance.Params.Blocks; GetWarning combines those
 * checks. UpdateBlockItem must set the item first. Setters call UndoManager.Instance.Do before
 * writing a field and raise notices for the matching error or time text.
 */
using BlockEditor2.Attributes;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.ViewModel.Pages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting70h : PageVMBase
    {
        public bool StopThisBlock
        {
            get
            {
                if (this.currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                if (value)
                    this.currentItem.Block.Arg5_H = 0;
                else
                    this.currentItem.Block.Arg5_H = 1;

                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.StopThisBlock);
            }
        }

        /// <summary>
        /// Offers only WaitTrue, while the stored Arg5_L byte is cast without a range check.
        /// </summary>
        public List<ConditionTypes> ConditionItems { get => new List<ConditionTypes> { ConditionTypes.WaitTrue }; }

        public ConditionTypes ConditionType
        {
            get { return (ConditionTypes)this.currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg5_L = (byte)value;

                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.ConditionType);
            }
        }

        public List<string> BlockItems
        {
            get => BlockItemsSelections.Instance.Blocks;
        }
        public string FirstBlock
        {
            // Arg6 indexes the name list directly, so an index past its end throws
            // ArgumentOutOfRangeException.
            get { return this.BlockItems[this.currentItem.Block.Arg6]; }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!this.BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(this.currentItem);
                // IndexOf returns the first match, so when names repeat, the lowest index is
                // stored.
                this.currentItem.Block.Arg6 = (byte)this.BlockItems.IndexOf(value);
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.FirstBlock);
                // Moving the first block can change the range check, so its warning text is
                // refreshed.
                OnPropertyChanged(() => this.BlockCountError);
            }
        }
        public List<BlockCountsTo8> BlockCountTo8Items
        {
            get => Enum.GetValues(typeof(BlockCountsTo8)).Cast<BlockCountsTo8>().ToList();
        }

        public BlockCountsTo8 BlockCountTo8
        {
            // Arg1 holds the number of watched blocks, counted from Arg6.
            get { return (BlockCountsTo8)this.currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg1 = (byte)value;
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.BlockCountTo8);
                OnPropertyChanged(() => this.BlockCountError);
            }
        }
        public string BlockCountError
        {
            get
            {
                return GetBlockWarningString(this.currentItem);
            }
        }

        /// <summary>
        /// Held in a single byte of Arg7, so only values 0 to 255 fit.
        /// </summary>
        public int TimeValue
        {
            get
            {
                return this.currentItem.Block.Arg7_Byte1;
            }
            set
            {
                // 変更なければ処理しない
                if (this.currentItem.Block.Arg7_Byte1 == (byte)value)
                    return;

                // Reached only when the byte changes, so picking the same value again calls
                // neither Do nor the notices.
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg7_Byte1 = (byte)value;

                OnPropertyChanged(() => this.TimeValue);
                OnPropertyChanged(() => this.ActualTimeValue);
            }
        }
        public string ActualTimeValue
        {
            get
            {
                // The multiplier is parameter 60 + TimeUint on page 60, and 0 is read as 1.
                // Example: TimeUint value 2 reads parameter 62; if that holds 10 and TimeValue is
                // 5, the text is "50" plus the millisecond unit.
                int timebaseValue = Convert.ToInt32(BlockEditorManager.Instance.Params.GetParameterValue(60, 60 + (int)this.TimeUint));
                timebaseValue = (timebaseValue == 0) ? 1 : timebaseValue;
                return (this.TimeValue * timebaseValue).ToString() + " " + Properties.Resources.MillisecondUnit;
            }
        }

        public List<TimeUints> TimeUintItems
        {
            get => Enum.GetValues(typeof(TimeUints)).Cast<TimeUints>().ToList();

        }
        public TimeUints TimeUint
        {
            // Chooses which page 60 parameter ActualTimeValue multiplies by, so that text is
            // raised along with it.
            get { return (TimeUints)this.currentItem.Block.Arg7_Byte3_Bit3_2; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg7_Byte3_Bit3_2 = (byte)value;
                OnPropertyChanged(() => this.TimeUint);
                OnPropertyChanged(() => this.ActualTimeValue);
            }
        }

        public string JumpTo
        {
            // Arg7_Byte2 indexes the name list in the same way that FirstBlock uses Arg6.
            get { return this.BlockItems[this.currentItem.Block.Arg7_Byte2]; }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!this.BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg7_Byte2 = (byte)this.BlockItems.IndexOf(value);
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.JumpTo);
                // JumpToError depends on the target block, so it is re-evaluated together with
                // JumpTo.
                OnPropertyChanged(() => this.JumpToError);
            }
        }
        public string JumpToError
        {
            get
            {
                return GetJumpWarningString(this.currentItem);
            }
        }

        /// <summary>
        /// All four GetParam and GetParamTitle methods of this block return empty strings.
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

        /// <summary>
        /// True when either the jump target or the watched range produces a message.
        /// </summary>
        public static bool GetWarning(BlockItem item)
        {
            return GetJumpWarningString(item) != string.Empty || GetBlockWarningString(item) != string.Empty;
        }
        public static string GetBlockWarningString(BlockItem item)
        {
            // The check runs against the editor's block table, not against the name list the
            // pickers use.
            List<Block> blocks = BlockEditorManager.Instance.Params.Blocks;
            byte first = item.Block.Arg6;
            byte count = item.Block.Arg1;

            // Byte operands add as int, so the sum can't wrap. Example: with 16 blocks, first 14
            // and count 3 give 17 > 16 and the overflow message, while count 2 checks blocks 14
            // and 15.
            if (first + count > blocks.Count)
                return Properties.Resources.MsgErrorWatchBlockOverflow;

            var selected = blocks.Where((v, i) => first <= i && i < first + count);
            // Blocks 0Ah to 0Ch and 71h may not sit inside the watched range.
            bool isInvalid = selected.Any(v => ((byte)BlockItem.BlockFunctionTypes.Block0Ah <= v.Code && v.Code <= (byte)BlockItem.BlockFunctionTypes.Block0Ch) ||
                                          v.Code == (byte)BlockItem.BlockFunctionTypes.Block71h);
            // With a count of 0 nothing is selected, so the method returns an empty string.
            if (isInvalid)
                return Properties.Resources.MsgErrorWatchBlockInvalid;

            return string.Empty;
        }
        public static string GetJumpWarningString(BlockItem item)
        {
            List<Block> blocks = BlockEditorManager.Instance.Params.Blocks;
            byte jump = item.Block.Arg7_Byte2;
            // Supported codes come from the table for the current BlockVersion. The ||
            // short-circuits, so blocks[jump] is read only after jump is known to be in range.
            var supportedBlocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
            // A jump index at or past blocks.Count is reported like an unsupported target.
            if (jump >= blocks.Count || !supportedBlocks.Any(b => blocks[jump].Code == (byte)b))
                return Properties.Resources.MsgErrorJumpBlockInvalid;
            // Even a supported code fails if it is Empty, 72h, 73h or 76h.
            switch (blocks[jump].Code)
            {
                // 下記のブロックにジャンプしてはいけない
                case (byte)BlockItem.BlockFunctionTypes.Empty:
                case (byte)BlockItem.BlockFunctionTypes.Block72h:
                case (byte)BlockItem.BlockFunctionTypes.Block73h:
                case (byte)BlockItem.BlockFunctionTypes.Block76h:
                    return Properties.Resources.MsgErrorJumpBlockInvalid;

            }
            // An empty string means no warning, which GetWarning relies on.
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
        /// Null until UpdateBlockItem; every getter reads it.
        /// </summary>
        private BlockItem currentItem;
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            RaiseAllPropertyChanged();
        }
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }

    }
}

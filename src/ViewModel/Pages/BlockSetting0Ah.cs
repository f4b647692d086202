/*
 * Edits one block that compares a chosen target against either a numeric value or a set of signal
 * bit settings, holds a stop flag and a condition type, and names a block to jump to. Every
 * instance property reads or writes fields of the attached item's Block, so UpdateBlockItem must
 * attach an item before any binding reads them. Setters that change the block first take a
 * snapshot through UndoManager, then write the field, raise change notifications and in most cases
 * call the item's ParameterChanged. The compare target decides which of three editing sections
 * (input signals, output signals, numeric value) is enabled and given a height of 30. The static
 * helpers format the condition, the value and its unit and check the jump target, and they work on
 * any BlockItem without an instance.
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
    /// <summary>
    /// Keeps no copy of the block's values: besides the attached item it holds only the enable
    /// flags and section heights that follow the compare target.
    /// </summary>
    public class BlockSetting0Ah : PageVMBase
    {
        /// <summary>
        /// Fallback scale for pressure values, used when the parameter read in
        /// GetActualCompareValue is zero, and also the fixed numerator of the scale factor there.
        /// </summary>
        private static readonly int ADUnit = 27888;

        /// <summary>
        /// Null until UpdateBlockItem runs; every instance property getter and setter dereferences
        /// it.
        /// </summary>
        private BlockItem currentItem;

        /// <summary>
        /// Backing fields for the enable flags; they all start true and are narrowed by the setters
        /// further down.
        /// </summary>
        private bool compareOperatorEnabled = true;
        private bool compareTargetInputEnabled = true;
        private bool compareTargetOutputEnabled = true;
        private bool compareTargetOtherEnabled = true;

        /// <summary>
        /// All three sections start at height 30 and stay so until UpdateBlockItem or CompareTarget
        /// picks one.
        /// </summary>
        public BlockSetting0Ah()
        {
            this.CompareTargetInputHeight = 30;
            this.CompareTargetOutputHeight = 30;
            this.CompareTargetOtherHeight = 30;
        }

        /// <summary>
        /// True only when Arg5_H is 0; any other stored byte, not only 1, reads as false.
        /// </summary>
        public bool StopThisBlock
        {
            get
            {
                if (this.currentItem.Block.Arg5_H == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // The snapshot is taken before the write so that an undo restores the previous
                // byte.
                UndoManager.Instance.Do(this.currentItem);

                if (value)
                {
                    this.currentItem.Block.Arg5_H = 0;
                }
                else
                {
                    this.currentItem.Block.Arg5_H = 1;
                }

                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => this.StopThisBlock);
            }
        }

        /// <summary>
        /// A new list on every read, holding all ConditionTypes values ordered by their underlying
        /// value.
        /// </summary>
        public List<ConditionTypes> ConditionItems => Enum.GetValues(typeof(ConditionTypes)).Cast<ConditionTypes>().ToList();

        /// <summary>
        /// The raw Arg5_L byte is cast straight to the enum, so a byte with no named member comes
        /// back as an unnamed ConditionTypes value.
        /// </summary>
        public ConditionTypes ConditionType
        {
            get
            {
                return (ConditionTypes)this.currentItem.Block.Arg5_L;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg5_L = (byte)value;
                this.OnPropertyChanged(() => this.ConditionType);
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// Builds a new list on every read; with BlockVersion 0 the three pressure targets are left
        /// out, so a block already set to one of them has a value missing from this list.
        /// </summary>
        public List<CompareTargets> CompareTargetItems
        {
            get
            {
                var result = Enum.GetValues(typeof(CompareTargets)).Cast<CompareTargets>().ToList();

                if (BlockEditorManager.Instance.BlockVersion == 0)
                {
                    result.Remove(CompareTargets.CommandPressure);
                    result.Remove(CompareTargets.ActualPressure);
                    result.Remove(CompareTargets.PressureFollowingError);
                }

                return result;
            }
        }

        /// <summary>
        /// Reads Arg1 as the target; the setter and UpdateBlockItem switch on the same byte.
        /// </summary>
        public CompareTargets CompareTarget
        {
            get
            {
                return (CompareTargets)this.currentItem.Block.Arg1;
            }
            set
            {
                // Selecting the target that is already stored leaves the block, the layout and
                // the undo history untouched, which avoids wiping the signal settings or the
                // compare value.
                if (this.currentItem.Block.Arg1 == (byte)value)
                {
                    return;
                }

                // The undo snapshot is taken only for a real change of target.
                UndoManager.Instance.Do(this.currentItem);

                // The byte is written before the switch, so the switch below branches on the new
                // target.
                this.currentItem.Block.Arg1 = (byte)value;
                switch (this.currentItem.Block.Arg1)
                {
                    // For a signal target the operator is fixed to Equal and its combo is
                    // disabled; only the input section gets height 30.
                    case (byte)CompareTargets.InputSignal:
                        this.CompareOperatorComboEnabled = false;
                        this.CompareTargetInputEnabled = true;
                        this.CompareTargetInputHeight = 30;
                        this.CompareTargetOutputHeight = 0;
                        this.CompareTargetOtherHeight = 0;

                        this.currentItem.Block.Code = (byte)CompareOperators.Equal;
                        // Arg7 is cleared and every input bit field is reset to NoCompere, so
                        // signals or a value chosen for an earlier target do not carry over.
                        this.currentItem.Block.Arg7 = 0;
                        this.currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit6_and_Byte2_Bit6 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit7_and_Byte2_Bit7 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte1_Bit0_and_Byte3_Bit0 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte1_Bit1_and_Byte3_Bit1 = Convert.ToUInt32(SignalSettings.NoCompere);

                        // The height properties raise no notification themselves, so each one is
                        // raised here by hand, along with the operator and all ten input signals
                        // that were just reset.
                        this.OnPropertyChanged(() => this.CompareOperatorComboEnabled);
                        this.OnPropertyChanged(() => this.CompareTargetInputEnabled);
                        this.OnPropertyChanged(() => this.CompareTargetInputHeight);
                        this.OnPropertyChanged(() => this.CompareTargetOtherHeight);
                        this.OnPropertyChanged(() => this.CompareTargetOutputHeight);

                        this.OnPropertyChanged(() => this.CompareOperator);
                        this.OnPropertyChanged(() => this.SignalInputSI1);
                        this.OnPropertyChanged(() => this.SignalInputSI2);
                        this.OnPropertyChanged(() => this.SignalInputSI3);
                        this.OnPropertyChanged(() => this.SignalInputSI4);
                        this.OnPropertyChanged(() => this.SignalInputSI5);
                        this.OnPropertyChanged(() => this.SignalInputSI6);
                        this.OnPropertyChanged(() => this.SignalInputSI7);
                        this.OnPropertyChanged(() => this.SignalInputSI8);
                        this.OnPropertyChanged(() => this.SignalInputSI9);
                        this.OnPropertyChanged(() => this.SignalInputSI10);

                        break;

                    // The output case resets a different set of bit fields: six shared with SI1 to
                    // SI6 in Byte0, plus Byte1 bits 3, 4 and 6 used by WARN1, WARN2 and INP2.
                    case (byte)CompareTargets.OutputSignal:
                        this.CompareOperatorComboEnabled = false;
                        this.CompareTargetOutputEnabled = true;
                        this.CompareTargetInputHeight = 0;
                        this.CompareTargetOutputHeight = 30;
                        this.CompareTargetOtherHeight = 0;

                        this.currentItem.Block.Code = (byte)CompareOperators.Equal;
                        // Arg7 is cleared and the output bit fields backing the nine output
                        // properties are reset, so no input bit or value is left behind.
                        this.currentItem.Block.Arg7 = 0;
                        this.currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte1_Bit3_and_Byte3_Bit3 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte1_Bit4_and_Byte3_Bit4 = Convert.ToUInt32(SignalSettings.NoCompere);
                        this.currentItem.Block.Arg7_Byte1_Bit6_and_Byte3_Bit6 = Convert.ToUInt32(SignalSettings.NoCompere);

                        this.OnPropertyChanged(() => this.CompareOperatorComboEnabled);
                        this.OnPropertyChanged(() => this.CompareTargetInputEnabled);
                        this.OnPropertyChanged(() => this.CompareTargetInputHeight);
                        this.OnPropertyChanged(() => this.CompareTargetOtherHeight);
                        this.OnPropertyChanged(() => this.CompareTargetOutputHeight);

                        this.OnPropertyChanged(() => this.CompareOperator);
                        this.OnPropertyChanged(() => this.SignalOutput_S_RDY);
                        this.OnPropertyChanged(() => this.SignalOutput_ALM);
                        this.OnPropertyChanged(() => this.SignalOutput_INP);
                        this.OnPropertyChanged(() => this.SignalOutput_BRK_OFF);
                        this.OnPropertyChanged(() => this.SignalOutput_ZSP);
                        this.OnPropertyChanged(() => this.SignalOutput_TLC);
                        this.OnPropertyChanged(() => this.SignalOutput_WARN1);
                        this.OnPropertyChanged(() => this.SignalOutput_WARN2);
                        this.OnPropertyChanged(() => this.SignalOutput_INP2);

                        break;

                    // Every numeric target lands here: the operator combo is enabled and Code is
                    // left as stored, so after a switch from a signal target the operator still
                    // reads Equal.
                    default:
                        this.CompareOperatorComboEnabled = true;
                        this.CompareTargetOtherEnabled = true;
                        this.CompareTargetInputHeight = 0;
                        this.CompareTargetOutputHeight = 0;
                        this.CompareTargetOtherHeight = 30;

                        // Clearing Arg7 makes the compare value read 0, so a bit pattern left by a
                        // signal target is not shown as a number.
                        this.currentItem.Block.Arg7 = 0;

                        this.OnPropertyChanged(() => this.CompareValue);
                        this.OnPropertyChanged(() => this.ActualCompareValue);

                        this.OnPropertyChanged(() => this.CompareOperatorComboEnabled);
                        this.OnPropertyChanged(() => this.CompareTargetOtherHeight);
                        this.OnPropertyChanged(() => this.CompareTargetInputEnabled);
                        this.OnPropertyChanged(() => this.CompareTargetOutputHeight);
                        this.OnPropertyChanged(() => this.CompareTargetInputHeight);

                        break;
                }

                // Raised for every branch, because the unit text and the formatted value both
                // depend on Arg1.
                this.OnPropertyChanged(() => this.CompareValueUnit);
                this.OnPropertyChanged(() => this.ActualCompareValue);
                this.currentItem.ParameterChanged();
            }
        }

        public List<CompareOperators> CompareOperatorItems => Enum.GetValues(typeof(CompareOperators)).Cast<CompareOperators>().ToList();

        /// <summary>
        /// Code holds the operator as a byte; for signal targets the CompareTarget setter and
        /// UpdateBlockItem force it to Equal.
        /// </summary>
        public CompareOperators CompareOperator
        {
            get
            {
                return (CompareOperators)this.currentItem.Block.Code;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Code = (byte)value;
                this.OnPropertyChanged(() => this.CompareOperator);
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// Has no link to the block; it only tells the view whether the operator choice can be
        /// edited.
        /// </summary>
        public bool CompareOperatorComboEnabled
        {
            get
            {
                return this.compareOperatorEnabled;
            }
            set
            {
                this.compareOperatorEnabled = value;
                this.OnPropertyChanged(() => this.CompareOperatorComboEnabled);
            }
        }

        /// <summary>
        /// These three heights are plain auto-properties with no notification; code that changes
        /// them must raise OnPropertyChanged itself, as CompareTarget does.
        /// </summary>
        public int CompareTargetInputHeight { get; set; }

        public int CompareTargetOutputHeight { get; set; }

        public int CompareTargetOtherHeight { get; set; }

        /// <summary>
        /// Setting this flag writes the other two backing fields to false, so after any of the
        /// three enable setters runs, the other two flags read false.
        /// </summary>
        public bool CompareTargetInputEnabled
        {
            get
            {
                return this.compareTargetInputEnabled;
            }
            set
            {
                this.compareTargetInputEnabled = value;
                this.compareTargetOutputEnabled = false;
                this.compareTargetOtherEnabled = false;

                this.OnPropertyChanged(() => this.CompareTargetInputEnabled);
            }
        }

        public bool CompareTargetOutputEnabled
        {
            get
            {
                return this.compareTargetOutputEnabled;
            }
            set
            {
                this.compareTargetOutputEnabled = value;
                this.compareTargetInputEnabled = false;
                this.compareTargetOtherEnabled = false;

                this.OnPropertyChanged(() => this.CompareTargetOutputEnabled);
            }
        }

        public bool CompareTargetOtherEnabled
        {
            get
            {
                return this.compareTargetOtherEnabled;
            }
            set
            {
                this.compareTargetOtherEnabled = value;
                this.compareTargetInputEnabled = false;
                this.compareTargetOutputEnabled = false;

                this.OnPropertyChanged(() => this.CompareTargetOtherEnabled);
            }
        }

        /// <summary>
        /// A new list on every read, used as the choices for every input and output signal
        /// property.
        /// </summary>
        public List<SignalSettings> SignalSettingItems => Enum.GetValues(typeof(SignalSettings)).Cast<SignalSettings>().ToList();

        /// <summary>
        /// SI1 to SI8 map to Byte0 bits 0 to 7, each paired with the same bit of Byte2 in one
        /// accessor of the block.
        /// </summary>
        public SignalSettings SignalInputSI1
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0;
            }
            set
            {
                // Like every signal setter, this takes an undo snapshot and raises only its own
                // property; it does not call the item's ParameterChanged.
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI1);
            }
        }

        public SignalSettings SignalInputSI2
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI2);
            }
        }

        public SignalSettings SignalInputSI3
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI3);
            }
        }

        public SignalSettings SignalInputSI4
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI4);
            }
        }

        public SignalSettings SignalInputSI5
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI5);
            }
        }

        public SignalSettings SignalInputSI6
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI6);
            }
        }

        public SignalSettings SignalInputSI7
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit6_and_Byte2_Bit6;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit6_and_Byte2_Bit6 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI7);
            }
        }

        public SignalSettings SignalInputSI8
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit7_and_Byte2_Bit7;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit7_and_Byte2_Bit7 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI8);
            }
        }

        /// <summary>
        /// SI9 and SI10 continue into Byte1 bits 0 and 1, paired with Byte3 bits 0 and 1.
        /// </summary>
        public SignalSettings SignalInputSI9
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte1_Bit0_and_Byte3_Bit0;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte1_Bit0_and_Byte3_Bit0 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI9);
            }
        }

        public SignalSettings SignalInputSI10
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte1_Bit1_and_Byte3_Bit1;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte1_Bit1_and_Byte3_Bit1 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI10);
            }
        }

        /// <summary>
        /// The output properties reuse the same Arg7 accessors as the inputs, so S_RDY and SI1 read
        /// the same stored bits; the compare target decides which meaning applies.
        /// </summary>
        public SignalSettings SignalOutput_S_RDY
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_S_RDY);
            }
        }

        public SignalSettings SignalOutput_ALM
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_ALM);
            }
        }

        public SignalSettings SignalOutput_INP
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_INP);
            }
        }

        public SignalSettings SignalOutput_BRK_OFF
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_BRK_OFF);
            }
        }

        public SignalSettings SignalOutput_ZSP
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_ZSP);
            }
        }

        public SignalSettings SignalOutput_TLC
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_TLC);
            }
        }

        /// <summary>
        /// WARN1, WARN2 and INP2 use Byte1 bits 3, 4 and 6, which none of the ten input properties
        /// touch.
        /// </summary>
        public SignalSettings SignalOutput_WARN1
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte1_Bit3_and_Byte3_Bit3;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte1_Bit3_and_Byte3_Bit3 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_WARN1);
            }
        }

        public SignalSettings SignalOutput_WARN2
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte1_Bit4_and_Byte3_Bit4;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte1_Bit4_and_Byte3_Bit4 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_WARN2);
            }
        }

        public SignalSettings SignalOutput_INP2
        {
            get
            {
                return (SignalSettings)this.currentItem.Block.Arg7_Byte1_Bit6_and_Byte3_Bit6;
            }
            set
            {
                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7_Byte1_Bit6_and_Byte3_Bit6 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_INP2);
            }
        }

        /// <summary>
        /// The unsigned Arg7 is cast to int unchecked, so a stored 0xFFFFFFFF reads as -1 and
        /// writing -1 stores 0xFFFFFFFF again; the bit pattern survives the round trip.
        /// </summary>
        public int CompareValue
        {
            get
            {
                return (int)this.currentItem.Block.Arg7;
            }
            set
            {
                // An unchanged value returns early, so rebinding the same number adds no undo
                // snapshot and raises nothing.
                if ((int)this.currentItem.Block.Arg7 == value)
                {
                    return;
                }

                UndoManager.Instance.Do(this.currentItem);

                this.currentItem.Block.Arg7 = (uint)value;
                this.OnPropertyChanged(() => this.CompareValue);
                this.OnPropertyChanged(() => this.ActualCompareValue);
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// Delegates to the static helper so the page shows the same unit text as other callers of
        /// GetCompareValueUnit.
        /// </summary>
        public string CompareValueUnit => GetCompareValueUnit(this.currentItem);

        /// <summary>
        /// The formatted value with its unit, recomputed from Arg7 and Arg1 on every read.
        /// </summary>
        public string ActualCompareValue => GetActualCompareValue(this.currentItem);

        /// <summary>
        /// The shared list of block names; a name's position in it is the index stored in Arg2_4.
        /// </summary>
        public List<string> BlockItems => BlockItemsSelections.Instance.Blocks;

        public string JumpTo
        {
            get
            {
                // Indexes the list directly with Arg2_4, so the stored index must be within the
                // list when this getter runs.
                return this.BlockItems[this.currentItem.Block.Arg2_4];
            }
            set
            {
                // A name not in the list, such as null while the list refreshes, changes nothing.
                if (!this.BlockItems.Contains(value)) return;
                UndoManager.Instance.Do(this.currentItem);

                // IndexOf returns the first match, so if two entries have the same name the lower
                // index is stored.
                this.currentItem.Block.Arg2_4 = Convert.ToUInt16(this.BlockItems.IndexOf(value));
                this.currentItem.ParameterChanged();

                this.OnPropertyChanged(() => this.JumpTo);
                // The warning depends on the jump index, so it is raised together with JumpTo.
                this.OnPropertyChanged(() => this.JumpToError);
            }
        }

        /// <summary>
        /// Empty text means the jump target passed every check in GetWarningString.
        /// </summary>
        public string JumpToError => GetWarningString(this.currentItem);

        /// <summary>
        /// Returns false only for the WaitTrue condition type; every other Arg5_L value allows
        /// going on to the next block.
        /// </summary>
        public static bool CanGoNext(BlockItem item)
        {
            if (item.Block.Arg5_L == (byte)ConditionTypes.WaitTrue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the invalid-jump message or an empty string, checking first that the index lies
        /// in the block list and that the target block's code is supported for the current
        /// BlockVersion, then rejecting four codes by name.
        /// </summary>
        public static string GetWarningString(BlockItem item)
        {
            var blocks = BlockEditorManager.Instance.Params.Blocks;
            // Arg2_4 indexes the parameter block list; a target outside that list is invalid.
            var jump = item.Block.Arg2_4;

            var supportedBlocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
            // The range test comes first, so the || stops before blocks[jump] is read with an
            // index that is too large.
            if (jump >= blocks.Count || !supportedBlocks.Any(b => blocks[jump].Code == (byte)b))
            {
                return Resources.MsgErrorJumpBlockInvalid;
            }

            // A target that passes the supported-code check can still be one of these codes, which
            // this block may not jump to.
            switch (blocks[jump].Code)
            {
                case (byte)BlockItem.BlockFunctionTypes.Empty:
                case (byte)BlockItem.BlockFunctionTypes.Block72h:
                case (byte)BlockItem.BlockFunctionTypes.Block73h:
                case (byte)BlockItem.BlockFunctionTypes.Block76h:
                    return Resources.MsgErrorJumpBlockInvalid;

                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the condition text shown for the block; signal targets list no value, and each
        /// other target shows its label, operator label and formatted value.
        /// </summary>
        public static string GetConditionString(BlockItem item)
        {
            var targetLabel = EnumDisplayNameAttribute.GetLabel((CompareTargets)item.Block.Arg1);
            var result = string.Empty;
            var comparison = EnumDisplayNameAttribute.GetLabel((CompareOperators)item.Block.Code);

            switch ((CompareTargets)item.Block.Arg1)
            {
                case CompareTargets.InputSignal:
                case CompareTargets.OutputSignal:
                    // For example an input-signal target gives "(IF " followed by its label and "
                    // ... )".
                    return "(IF " + targetLabel + " ... )";

                default:
                    break;
            }

            // For a target not handled by GetActualCompareValue this is empty, and the text ends
            // with a space before the closing parenthesis.
            result = GetActualCompareValue(item);

            return "(IF " + targetLabel + " " + comparison + " " + result + ")";
        }

        /// <summary>
        /// Formats Arg7 for the target in Arg1, read as a signed int; targets with no case,
        /// including the signal targets, give an empty string.
        /// </summary>
        public static string GetActualCompareValue(BlockItem item)
        {
            var value = (int)item.Block.Arg7;

            switch ((CompareTargets)item.Block.Arg1)
            {
                case CompareTargets.CommandPosition:
                case CompareTargets.ActualPosition:
                case CompareTargets.PositionFollowingError:
                    // With comma grouping in the current culture, 1234567 becomes "1,234,567"
                    // followed by the bracketed command unit.
                    return value.ToString("#,0") + " [" + Resources.CommandUnit + "]";

                case CompareTargets.CommandSpeed:
                case CompareTargets.ActualSpeed:
                    return value.ToString("#,0") + " [" + BlockEditorManager.Instance.VelocityUnit + "]";

                case CompareTargets.CommandTorque:
                    // The stored value is in tenths, so 155 shows as "15.5 [%]" and 150 as "15
                    // [%]", because the format drops a zero decimal.
                    return (value / 10.0).ToString("#,0.#") + " [%]";

                case CompareTargets.TimeCount:
                    return value.ToString("#,0") + " " + Resources.MillisecondUnit;

                case CompareTargets.CommandPressure:
                case CompareTargets.ActualPressure:
                case CompareTargets.PressureFollowingError:
                    // A stored value of zero at this parameter position falls back to ADUnit, so
                    // the scale factor is never a division by zero.
                    int adUnit = (int)BlockEditorManager.Instance.Params.GetValue(3, 39);
                    adUnit = adUnit != 0 ? adUnit : ADUnit;

                    // The scale factor keeps its fraction. With adUnit 13944 the factor is 2, so a
                    // value of 6972 becomes 13944. With adUnit 27888 the factor is 1.
                    var calculate = value * ((double)ADUnit / adUnit);
                    // With adUnit 27888 and a value of 13944, calculate is 13944 and the result is
                    // 13944 * 10 / 27888 = 5, shown as "5" and the volt unit; the display keeps at
                    // most two decimals of the four kept by the rounding.
                    var result = Math.Round(calculate * 10d / ADUnit, 4, MidpointRounding.AwayFromZero);
                    return result.ToString("#,0.##") + " " + Resources.VoltUnit;

                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns only the unit, with brackets for position and speed but the bare resource text
        /// for torque, time and pressure; other targets get an empty string.
        /// </summary>
        public static string GetCompareValueUnit(BlockItem item)
        {
            switch ((CompareTargets)item.Block.Arg1)
            {
                case CompareTargets.CommandPosition:
                case CompareTargets.ActualPosition:
                case CompareTargets.PositionFollowingError:
                    return "[" + Resources.CommandUnit + "]";

                case CompareTargets.CommandSpeed:
                case CompareTargets.ActualSpeed:
                    return "[" + BlockEditorManager.Instance.VelocityUnit + "]";

                case CompareTargets.CommandTorque:
                    return Resources.PercentUnit;

                case CompareTargets.TimeCount:
                    return Resources.MillisecondUnit;

                case CompareTargets.CommandPressure:
                case CompareTargets.ActualPressure:
                case CompareTargets.PressureFollowingError:
                    return Resources.PressureGoalUnit;

                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// True whenever GetWarningString returns any text, so the two always agree.
        /// </summary>
        public static bool GetWarning(BlockItem item)
        {
            return GetWarningString(item) != string.Empty;
        }

        /// <summary>
        /// Attaches the block item to edit; it must run before any other instance member, since
        /// they all dereference currentItem.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            switch (this.currentItem.Block.Arg1)
            {
                case (byte)CompareTargets.InputSignal:
                    // For signal targets the stored operator is forced to Equal here, written
                    // straight to the block without an undo snapshot or ParameterChanged call.
                    this.currentItem.Block.Code = (byte)CompareOperators.Equal;

                    // Sets the same flags and heights as the matching branch of the CompareTarget
                    // setter, but leaves Arg7 and the signal bits as stored.
                    this.CompareOperatorComboEnabled = false;
                    this.CompareTargetInputEnabled = true;
                    this.CompareTargetInputHeight = 30;
                    this.CompareTargetOutputHeight = 0;
                    this.CompareTargetOtherHeight = 0;
                    break;

                case (byte)CompareTargets.OutputSignal:
                    this.currentItem.Block.Code = (byte)CompareOperators.Equal;

                    this.CompareOperatorComboEnabled = false;
                    this.CompareTargetOutputEnabled = true;
                    this.CompareTargetInputHeight = 0;
                    this.CompareTargetOutputHeight = 30;
                    this.CompareTargetOtherHeight = 0;
                    break;

                default:
                    this.CompareOperatorComboEnabled = true;
                    this.CompareTargetOtherEnabled = true;
                    this.CompareTargetInputHeight = 0;
                    this.CompareTargetOutputHeight = 0;
                    this.CompareTargetOtherHeight = 30;
                    break;
            }

            this.OnPropertyChanged(() => this.CompareOperator);
            // Refreshes every binding at once, which also covers the heights, since their setters
            // raise nothing.
            this.RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Re-raises every property so the page re-reads the block after its parameters change
        /// elsewhere.
        /// </summary>
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }
    }
}

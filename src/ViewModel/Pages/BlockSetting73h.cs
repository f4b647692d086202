/*
 * Backs a property page that edits one block's compare-stop settings by reading and writing the
 * raw arguments of the selected BlockItem's Block. Arg1 selects the compare target, Arg2 the
 * operator, Arg5_L and Arg5_H the two logic options, and Arg7 holds either the signal bit fields
 * or the numeric compare value. UpdateBlockItem must run first, because every instance property
 * dereferences currentItem, which stays null until then. Setters that change the block call
 * UndoManager.Instance.Do on the item before writing, then raise change notification, and all but
 * the signal setters also call the item's ParameterChanged. The static helpers build display
 * strings from any BlockItem without a page instance: the condition text, the compare value with
 * its unit, and the logic label against the previous block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BlockEditor2.Attributes;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;

namespace BlockEditor2.ViewModel.Pages
{
    /// <summary>
    /// プロパティ情報画面 - 条件止め(コマンド目標位置到達)
    /// </summary>
    public class BlockSetting73h : PageVMBase
    {
        /// <summary>
        /// ADを圧力に変換するための求めた微小数
        /// </summary>
        private static readonly int ADUnit = 27888;

        /// <summary>
        /// 操作中のブロック情報
        /// </summary>
        private BlockItem currentItem;

        /// <summary>
        /// 比較演算子使用可否
        /// </summary>
        private bool compareOperatorEnabled = true;

        /// <summary>
        /// 比較対象入力信号使用可否
        /// </summary>
        private bool compareTargetInputEnabled = true;

        /// <summary>
        /// 比較対象出力信号使用可否
        /// </summary>
        private bool compareTargetOutputEnabled = true;

        /// <summary>
        /// 比較対象その他使用可否
        /// </summary>
        private bool compareTargetOtherEnabled = true;

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        public BlockSetting73h()
        {
            // All three sections start at 30 before any block is loaded; UpdateBlockItem and the
            // CompareTarget setter later keep one section at 30 and set the others to 0. These
            // height properties raise no change event of their own, so the view picks up new
            // heights only through RaiseAllPropertyChanged.
            this.CompareTargetInputHeight = 30;
            this.CompareTargetOutputHeight = 30;
            this.CompareTargetOtherHeight = 30;
        }

        /// <summary>
        /// SelfLosicalsエレメントの一覧取得
        /// </summary>
        public List<SelfLosicals> SelfLosicalItems
        {
            // A new list is built from Enum.GetValues on every read, and GetValues orders members
            // by underlying value, so the items follow the numeric codes stored in Arg5_L.
            get { return System.Enum.GetValues(typeof(SelfLosicals)).Cast<SelfLosicals>().ToList(); }
        }

        /// <summary>
        /// SelfLosical
        /// </summary>
        public SelfLosicals SelfLosical
        {
            get
            {
                // The byte in Arg5_L is cast straight to the enum with no range check, so a stored
                // code outside SelfLosicals comes back as an undefined enum value, for which
                // SelfLosicalInformation returns an empty string.
                return (SelfLosicals)this.currentItem.Block.Arg5_L;
            }

            set
            {
                // UndoManager.Instance.Do is called with the item before Arg5_L is overwritten, so
                // it still sees the old code; the byte cast keeps only the low 8 bits of the enum
                // value.
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg5_L = (byte)value;
                this.currentItem.ParameterChanged();

                this.OnPropertyChanged(() => this.SelfLosical);
                // SelfLosicalInformation is computed from SelfLosical, so it is notified here
                // together with it; otherwise the information text would keep showing the old
                // mode.
                this.OnPropertyChanged(() => this.SelfLosicalInformation);
            }
        }

        /// <summary>
        /// SelfLosical情報
        /// </summary>
        public string SelfLosicalInformation
        {
            get
            {
                // KEEP and TURN each map to their own resource message; any other code, including
                // an out-of-range byte, falls through to the empty string.
                switch (this.SelfLosical)
                {
                    case SelfLosicals.KEEP:
                        return Resources.SelfLosicalKeepInfomationMsg;
                    case SelfLosicals.TURN:
                        return Resources.SelfLosicalTurnInfomationMsg;
                    default:
                        break;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// PreviousLosicalOperationsエレメントの一覧取得
        /// </summary>
        public List<PreviousLosicalOperations> PreviousLosicalOperationItems
        {
            // Same construction as SelfLosicalItems, ordered by underlying value, for the codes
            // stored in Arg5_H.
            get { return System.Enum.GetValues(typeof(PreviousLosicalOperations)).Cast<PreviousLosicalOperations>().ToList(); }
        }

        /// <summary>
        /// PreviousLosicalOperation
        /// </summary>
        public PreviousLosicalOperations PreviousLosicalOperation
        {
            get
            {
                // Arg5_H is read with the same unchecked cast; GetPreviousLosicalOperationString
                // treats only the AND code specially and shows every other code as OR.
                return (PreviousLosicalOperations)this.currentItem.Block.Arg5_H;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg5_H = (byte)value;
                this.currentItem.ParameterChanged();

                // The information text for this option is a fixed resource, so unlike SelfLosical
                // only the property itself needs notifying.
                this.OnPropertyChanged(() => this.PreviousLosicalOperation);
            }
        }

        /// <summary>
        /// PreviousLosicalOperationInformation情報
        /// </summary>
        public string PreviousLosicalOperationInformation
        {
            get
            {
                return Resources.PreviousLosicalOperationInfomationMsg;
            }
        }

        /// <summary>
        /// 比較対象の一覧
        /// </summary>
        public List<CompareTargets> CompareTargetItems
        {
            get { return System.Enum.GetValues(typeof(CompareTargets)).Cast<CompareTargets>().ToList(); }
        }

        /// <summary>
        /// 比較対象
        /// </summary>
        public CompareTargets CompareTarget
        {
            get
            {
                // Arg1 holds the target code, and GetActualCompareValue, GetCompareValueUnit and
                // GetConditionString all switch on this same byte, so it decides how Arg7 is
                // interpreted everywhere.
                return (CompareTargets)this.currentItem.Block.Arg1;
            }

            set
            {
                // Selecting the target that is already set changes nothing and records no undo
                // step. This check keeps the signal and value resets below from wiping an
                // existing setting.
                if (this.currentItem.Block.Arg1 == (byte)value)
                {
                    return;
                }
                UndoManager.Instance.Do(this.currentItem);

                // Arg1 is written before the switch so the switch sees the new target, and before
                // the resets below so the notifications they raise already format Arg7 for the new
                // target.
                this.currentItem.Block.Arg1 = (byte)value;
                switch (this.currentItem.Block.Arg1)
                {
                    case (byte)CompareTargets.InputSignal:
                        {
                            // Signal targets fix the operator to Equal through the CompareOperator
                            // setter, which itself calls UndoManager.Instance.Do and
                            // ParameterChanged, and then lock the operator combo; setting
                            // CompareTargetInputEnabled also clears the output and other flags.
                            this.CompareOperator = CompareOperators73h.Equal;
                            this.CompareOperatorComboEnabled = false;
                            this.CompareTargetInputEnabled = true;

                            this.CompareTargetInputHeight = 30;
                            this.CompareTargetOutputHeight = 0;
                            this.CompareTargetOtherHeight = 0;

                            // Input and output signals are stored in the same Arg7 bit fields, so
                            // SI1 and S-RDY share one field. Arg7 is zeroed first, so nothing the
                            // previous target left in it stays as a hidden condition.
                            this.currentItem.Block.Arg7 = 0;
                            // Each reset goes through its property setter, so each one calls
                            // UndoManager.Instance.Do and raises its own notification while
                            // writing NoCompere into one of the ten input fields.
                            this.SignalInputSI1 = SignalSettings.NoCompere;
                            this.SignalInputSI2 = SignalSettings.NoCompere;
                            this.SignalInputSI3 = SignalSettings.NoCompere;
                            this.SignalInputSI4 = SignalSettings.NoCompere;
                            this.SignalInputSI5 = SignalSettings.NoCompere;
                            this.SignalInputSI6 = SignalSettings.NoCompere;
                            this.SignalInputSI7 = SignalSettings.NoCompere;
                            this.SignalInputSI8 = SignalSettings.NoCompere;
                            this.SignalInputSI9 = SignalSettings.NoCompere;
                            this.SignalInputSI10 = SignalSettings.NoCompere;

                            break;
                        }

                    case (byte)CompareTargets.OutputSignal:
                        {
                            // Mirrors the input branch with only the output section kept at height
                            // 30; CompareTargetOutputEnabled clears the input and other flags in
                            // the same call.
                            this.CompareOperator = CompareOperators73h.Equal;
                            this.CompareOperatorComboEnabled = false;
                            this.CompareTargetOutputEnabled = true;

                            this.CompareTargetInputHeight = 0;
                            this.CompareTargetOutputHeight = 30;
                            this.CompareTargetOtherHeight = 0;

                            // These use the same Arg7 fields as the input signals, and WARN1, WARN2
                            // and INP2 reach into byte 1 and byte 3 as well. Arg7 is zeroed first,
                            // so input bits such as SI7-SI10 do not stay set.
                            this.currentItem.Block.Arg7 = 0;
                            // Nine output fields are reset; the Block members they use are named
                            // for byte 0 bits 0 to 5 and byte 1 bits 3, 4 and 6.
                            this.SignalOutput_S_RDY = SignalSettings.NoCompere;
                            this.SignalOutput_ALM = SignalSettings.NoCompere;
                            this.SignalOutput_INP = SignalSettings.NoCompere;
                            this.SignalOutput_BRK_OFF = SignalSettings.NoCompere;
                            this.SignalOutput_ZSP = SignalSettings.NoCompere;
                            this.SignalOutput_TLC = SignalSettings.NoCompere;
                            this.SignalOutput_WARN1 = SignalSettings.NoCompere;
                            this.SignalOutput_WARN2 = SignalSettings.NoCompere;
                            this.SignalOutput_INP2 = SignalSettings.NoCompere;

                            break;
                        }

                    default:
                        {
                            // Every numeric target lands here: the operator combo is enabled
                            // again, but Arg2 keeps whatever operator was stored, so leaving a
                            // signal target leaves Equal selected.
                            this.CompareOperatorComboEnabled = true;
                            this.CompareTargetOtherEnabled = true;

                            this.CompareTargetInputHeight = 0;
                            this.CompareTargetOutputHeight = 0;
                            this.CompareTargetOtherHeight = 30;

                            // CompareValue's setter returns early when Arg7 is already 0, so this
                            // adds an undo step only when signal bits or an old value actually
                            // have to be cleared.
                            this.CompareValue = 0;

                            break;
                        }
                }

                // The heights raise no notification of their own and the enabled setters notify
                // only themselves, so the whole page is refreshed before the item's
                // ParameterChanged runs.
                this.RaiseAllPropertyChanged();
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// 比較演算子の一覧
        /// </summary>
        public List<CompareOperators73h> CompareOperatorItems
        {
            get { return System.Enum.GetValues(typeof(CompareOperators73h)).Cast<CompareOperators73h>().ToList(); }
        }

        /// <summary>
        /// 比較演算子
        /// </summary>
        public CompareOperators73h CompareOperator
        {
            get
            {
                // Arg2 is read with an unchecked cast, so a stored code outside
                // CompareOperators73h yields an undefined enum value; GetConditionString labels
                // whatever is in Arg2.
                return (CompareOperators73h)this.currentItem.Block.Arg2;
            }

            set
            {
                // There is no equality check here, unlike CompareTarget and CompareValue, so
                // assigning the current operator still calls UndoManager.Instance.Do and
                // ParameterChanged; UpdateBlockItem goes through this path for signal targets.
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg2 = (byte)value;
                this.OnPropertyChanged(() => this.CompareOperator);
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// 比較演算子コンボ使用可否
        /// </summary>
        public bool CompareOperatorComboEnabled
        {
            get
            {
                return this.compareOperatorEnabled;
            }

            set
            {
                // Only view state changes here; the block data and the undo history are untouched.
                this.compareOperatorEnabled = value;
                this.OnPropertyChanged(() => this.CompareOperatorComboEnabled);
            }
        }

        /// <summary>
        /// 比較対象入力信号の高さ
        /// </summary>
        public int CompareTargetInputHeight { get; set; }

        /// <summary>
        /// 比較対象出力信号の高さ
        /// </summary>
        public int CompareTargetOutputHeight { get; set; }

        /// <summary>
        /// 比較対象その他の高さ
        /// </summary>
        public int CompareTargetOtherHeight { get; set; }

        /// <summary>
        /// 比較対象入力信号使用可否
        /// </summary>
        public bool CompareTargetInputEnabled
        {
            get
            {
                return this.compareTargetInputEnabled;
            }

            set
            {
                // Setting this flag to either value clears the output and other flags in their
                // backing fields without notifying them, so at most one of the three stays true;
                // the cleared flags reach the view only through a later RaiseAllPropertyChanged.
                this.compareTargetInputEnabled = value;
                this.compareTargetOutputEnabled = false;
                this.compareTargetOtherEnabled = false;
                this.OnPropertyChanged(() => this.CompareTargetInputEnabled);
            }
        }

        /// <summary>
        /// 比較対象出力信号使用可否
        /// </summary>
        public bool CompareTargetOutputEnabled
        {
            get
            {
                return this.compareTargetOutputEnabled;
            }

            set
            {
                // Same rule as CompareTargetInputEnabled: the input and other backing fields are
                // cleared and only this property is notified.
                this.compareTargetOutputEnabled = value;
                this.compareTargetInputEnabled = false;
                this.compareTargetOtherEnabled = false;
                this.OnPropertyChanged(() => this.CompareTargetOutputEnabled);
            }
        }

        /// <summary>
        /// 比較対象その他使用可否
        /// </summary>
        public bool CompareTargetOtherEnabled
        {
            get
            {
                return this.compareTargetOtherEnabled;
            }

            set
            {
                // Same rule again, clearing the input and output backing fields; the CompareTarget
                // setter and UpdateBlockItem set this for every numeric target.
                this.compareTargetOtherEnabled = value;
                this.compareTargetInputEnabled = false;
                this.compareTargetOutputEnabled = false;
                this.OnPropertyChanged(() => this.CompareTargetOtherEnabled);
            }
        }

        /// <summary>
        /// 入力信号の一覧取得
        /// </summary>
        public List<SignalSettings> SignalSettingItems
        {
            // Rebuilt from Enum.GetValues on each read; every input and output signal property
            // below reads and writes values of this SignalSettings type.
            get { return System.Enum.GetValues(typeof(SignalSettings)).Cast<SignalSettings>().ToList(); }
        }

        /// <summary>
        /// 入力SI1
        /// </summary>
        public SignalSettings SignalInputSI1
        {
            get
            {
                // The Block member's number is cast to SignalSettings, so the enum's underlying
                // values must match the codes that member returns; how its two named bits are
                // packed is handled inside Block.
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0;
            }

            set
            {
                // Convert.ToUInt32 turns the enum into its underlying number for the Block member.
                // Only SignalInputSI1 is notified, although SignalOutput_S_RDY reads the same
                // member and changes with it; that alias refreshes on the next
                // RaiseAllPropertyChanged.
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI1);
            }
        }

        /// <summary>
        /// 入力SI2
        /// </summary>
        public SignalSettings SignalInputSI2
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI2);
            }
        }

        /// <summary>
        /// 入力SI3
        /// </summary>
        public SignalSettings SignalInputSI3
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI3);
            }
        }

        /// <summary>
        /// 入力SI4
        /// </summary>
        public SignalSettings SignalInputSI4
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI4);
            }
        }

        /// <summary>
        /// 入力SI5
        /// </summary>
        public SignalSettings SignalInputSI5
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI5);
            }
        }

        /// <summary>
        /// 入力SI6
        /// </summary>
        public SignalSettings SignalInputSI6
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI6);
            }
        }

        /// <summary>
        /// 入力SI7
        /// </summary>
        public SignalSettings SignalInputSI7
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit6_and_Byte2_Bit6;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit6_and_Byte2_Bit6 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI7);
            }
        }

        /// <summary>
        /// 入力SI8
        /// </summary>
        public SignalSettings SignalInputSI8
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit7_and_Byte2_Bit7;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit7_and_Byte2_Bit7 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI8);
            }
        }

        /// <summary>
        /// 入力SI9
        /// </summary>
        public SignalSettings SignalInputSI9
        {
            get
            {
                // SI1 to SI8 use all eight bits of byte 0, so SI9 and SI10 continue in byte 1 bits
                // 0 and 1, paired with byte 3.
                return (SignalSettings)currentItem.Block.Arg7_Byte1_Bit0_and_Byte3_Bit0;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte1_Bit0_and_Byte3_Bit0 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI9);
            }
        }

        /// <summary>
        /// 入力SI10
        /// </summary>
        public SignalSettings SignalInputSI10
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte1_Bit1_and_Byte3_Bit1;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte1_Bit1_and_Byte3_Bit1 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalInputSI10);
            }
        }

        /// <summary>
        /// 出力S-RDY
        /// </summary>
        public SignalSettings SignalOutput_S_RDY
        {
            get
            {
                // Reads the same Block member as SignalInputSI1, and ALM through TLC pair the same
                // way with SI2 to SI6, so editing one of these changes the value its input partner
                // reports.
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit0_and_Byte2_Bit0 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_S_RDY);
            }
        }

        /// <summary>
        /// 出力ALM
        /// </summary>
        public SignalSettings SignalOutput_ALM
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit1_and_Byte2_Bit1 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_ALM);
            }
        }

        /// <summary>
        /// 出力INP
        /// </summary>
        public SignalSettings SignalOutput_INP
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit2_and_Byte2_Bit2 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_INP);
            }
        }

        /// <summary>
        /// 出力BRK_OFF
        /// </summary>
        public SignalSettings SignalOutput_BRK_OFF
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit3_and_Byte2_Bit3 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_BRK_OFF);
            }
        }

        /// <summary>
        /// 出力ZSP
        /// </summary>
        public SignalSettings SignalOutput_ZSP
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit4_and_Byte2_Bit4 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_ZSP);
            }
        }

        /// <summary>
        /// 出力TLC
        /// </summary>
        public SignalSettings SignalOutput_TLC
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte0_Bit5_and_Byte2_Bit5 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_TLC);
            }
        }

        /// <summary>
        /// 出力WARN1
        /// </summary>
        public SignalSettings SignalOutput_WARN1
        {
            get
            {
                // WARN1 uses byte 1 bit 3, which no input property touches; SI9 and SI10 occupy
                // only byte 1 bits 0 and 1.
                return (SignalSettings)currentItem.Block.Arg7_Byte1_Bit3_and_Byte3_Bit3;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte1_Bit3_and_Byte3_Bit3 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_WARN1);
            }
        }

        /// <summary>
        /// 出力WARN2
        /// </summary>
        public SignalSettings SignalOutput_WARN2
        {
            get
            {
                return (SignalSettings)currentItem.Block.Arg7_Byte1_Bit4_and_Byte3_Bit4;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte1_Bit4_and_Byte3_Bit4 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_WARN2);
            }
        }

        /// <summary>
        /// 出力INP2
        /// </summary>
        public SignalSettings SignalOutput_INP2
        {
            get
            {
                // INP2 uses byte 1 bit 6, the highest bit any signal property here reaches.
                return (SignalSettings)currentItem.Block.Arg7_Byte1_Bit6_and_Byte3_Bit6;
            }

            set
            {
                UndoManager.Instance.Do(this.currentItem);
                currentItem.Block.Arg7_Byte1_Bit6_and_Byte3_Bit6 = Convert.ToUInt32(value);
                this.OnPropertyChanged(() => this.SignalOutput_INP2);
            }
        }

        /// <summary>
        /// 比較値
        /// </summary>
        public int CompareValue
        {
            get
            {
                // Arg7 is cast from UInt32 to int without a check, so a stored value above
                // int.MaxValue reads back negative: 0xFFFFFFFF reads as -1, and writing -1 stores
                // 0xFFFFFFFF again.
                return (int)this.currentItem.Block.Arg7;
            }

            set
            {
                // Writing the value already stored returns before UndoManager.Instance.Do, so
                // repeating the same input adds no undo step and raises no notification.
                if ((int)this.currentItem.Block.Arg7 == value)
                {
                    return;
                }

                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg7 = (UInt32)value;
                this.OnPropertyChanged(() => this.CompareValue);
                // ActualCompareValue formats Arg7 for display, so it is notified together with the
                // raw value.
                this.OnPropertyChanged(() => this.ActualCompareValue);
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// 比較値
        /// </summary>
        public string ActualCompareValue
        {
            get
            {
                // Delegates to the static formatter, so the page and GetParam1 show the same text,
                // the converted value followed by its unit.
                return GetActualCompareValue(currentItem);
            }
        }

        /// <summary>
        /// 比較値単位
        /// </summary>
        public string CompareValueUnit
        {
            // Returns only the unit, for the raw Arg7 value; torque gives "[0.1%]" because the raw
            // torque value counts tenths of a percent, matching the division by 10 in
            // GetActualCompareValue.
            get { return GetCompareValueUnit(this.currentItem); }
        }

        /// <summary>
        /// 比較値取得
        /// </summary>
        /// <param name="item">編集中のアイテム</param>
        /// <returns>比較値</returns>
        public static string GetParam1(BlockItem item)
        {
            // Only the first parameter column carries text for this block; GetParam2 to GetParam4
            // and titles 2 to 4 all return the empty string.
            return GetActualCompareValue(item);
        }

        /// <summary>
        /// 比較対象
        /// </summary>
        /// <param name="item">編集中のアイテム</param>
        /// <returns>比較対象</returns>
        public static string GetParam2(BlockItem item)
        {
            return string.Empty;
        }

        /// <summary>
        /// 比較演算子
        /// </summary>
        /// <param name="item">編集中のアイテム</param>
        /// <returns>比較演算子</returns>
        public static string GetParam3(BlockItem item)
        {
            return string.Empty;
        }

        /// <summary>
        /// その他
        /// </summary>
        /// <param name="item">編集中のアイテム</param>
        /// <returns>その他</returns>
        public static string GetParam4(BlockItem item)
        {
            return string.Empty;
        }

        /// <summary>
        /// 比較値タイトル
        /// </summary>
        /// <returns>比較値タイトル</returns>
        public static string GetParamTitle1()
        {
            return Resources.ComparisonValue;
        }

        /// <summary>
        /// 比較対象タイトル
        /// </summary>
        /// <returns>比較対象タイトル</returns>
        public static string GetParamTitle2()
        {
            return string.Empty;
        }

        /// <summary>
        /// 比較演算子タイトル
        /// </summary>
        /// <returns>比較演算子タイトル</returns>
        public static string GetParamTitle3()
        {
            return string.Empty;
        }

        /// <summary>
        /// その他演算子タイトル
        /// </summary>
        /// <returns>その他演算子タイトル</returns>
        public static string GetParamTitle4()
        {
            return string.Empty;
        }

        /// <summary>
        /// 前回論理演算を表示用文字列
        /// </summary>
        /// <param name="item">編集中のアイテム</param>
        /// <returns>前回論理演算を表示用文字列</returns>
        public static string GetPreviousLosicalOperationString(BlockItem item)
        {
            // The first block has no predecessor to combine with, so no label is shown; any other
            // Index must be a valid position in Params.Blocks, since Index - 1 is read without a
            // bounds check.
            if (item.Block.Index == 0)
            {
                return string.Empty;
            }

            Block b = BlockEditorManager.Instance.Params.Blocks[item.Block.Index - 1];
            // The label appears only when the preceding block is itself a 72h, 73h or 76h block;
            // after any other block code the empty string is returned whatever Arg5_H holds.
            if (b.Code == (int)BlockItem.BlockFunctionTypes.Block72h || b.Code == (int)BlockItem.BlockFunctionTypes.Block73h || b.Code == (int)BlockItem.BlockFunctionTypes.Block76h)
            {
                // AND is matched exactly; every other Arg5_H value, including codes outside the
                // enum, is shown as OR.
                if (item.Block.Arg5_H == (byte)PreviousLosicalOperations.AND)
                {
                    return Resources.PreviousLosicalOperationAND;
                }

                return Resources.PreviousLosicalOperationOR;
            }

            return string.Empty;
        }

        /// <summary>
        /// 判定条件取得
        /// </summary>
        /// <param name="item">編集中のアイテム</param>
        /// <returns>判定条件</returns>
        public static string GetConditionString(BlockItem item)
        {
            // Both labels are looked up before the target is known; for signal targets the
            // operator label is not used.
            string w_Targets = EnumDisplayNameAttribute.GetLabel((CompareTargets)item.Block.Arg1);
            string w_Conditions;
            string w_CompareOperator = EnumDisplayNameAttribute.GetLabel((CompareOperators73h)item.Block.Arg2);
            string w_self_logicals;
            // Only KEEP leaves the condition as it is; every other Arg5_L code adds the
            // ParamConditionsNot prefix, TURN included.
            if (item.Block.Arg5_L == (byte)SelfLosicals.KEEP)
            {
                // 自己のブロック条件を保持する
                w_self_logicals = string.Empty;
            }
            else
            {
                // 自己のブロック条件を反転する
                w_self_logicals = Resources.ParamConditionsNot;
            }

            switch ((CompareTargets)item.Block.Arg1)
            {
                case CompareTargets.InputSignal:
                case CompareTargets.OutputSignal:
                    {
                        // Signal conditions show only the target name followed by the fixed tail "
                        // ... )", without an operator or a value.
                        return Resources.ParamConditionsIf + w_self_logicals + w_Targets + " ... )";
                    }

                default:
                    {
                        // The pieces join in this order: ParamConditionsIf, optional NOT prefix,
                        // target label, blank, operator label, blank, formatted value with unit,
                        // ParamConditionsEnd. An ActualSpeed target with Arg7 = 1500 puts "1,500
                        // [" + VelocityUnit + "]" just before ParamConditionsEnd.
                        w_Conditions = GetActualCompareValue(item);
                        return Resources.ParamConditionsIf + w_self_logicals + w_Targets + Resources.BlankStr + w_CompareOperator + Resources.BlankStr + w_Conditions + Resources.ParamConditionsEnd;
                    }
            }
        }

        /// <summary>
        /// 表示用の比較値文字列を取得する
        /// </summary>
        /// <param name="item">対象のブロック情報</param>
        /// <returns>表示用の比較値文字列</returns>
        public static string GetActualCompareValue(BlockItem item)
        {
            // The UInt32 word is reinterpreted as signed, so negative values such as following
            // errors display with a minus sign; for instance 0xFFFFFF9C shows as -100.
            Int32 arg7 = (Int32)item.Block.Arg7;
            Int32 adDenominator;
            double adToPressureValue;
            switch ((CompareTargets)item.Block.Arg1)
            {
                case CompareTargets.CommandPosition:
                case CompareTargets.ActualPosition:
                case CompareTargets.PositionFollowingError:
                    {
                        // "#,0" prints no decimals and inserts the current culture's group
                        // separator, so 1234567 gives "1,234,567" in an English culture.
                        return (arg7).ToString("#,0") +
                            " [" + Resources.CommandUnit + "]";
                    }

                case CompareTargets.CommandSpeed:
                case CompareTargets.ActualSpeed:
                    {
                        return (arg7).ToString("#,0") +
                            " [" + BlockEditorManager.Instance.VelocityUnit + "]";
                    }

                case CompareTargets.CommandTorque:
                    {
                        // The stored value counts tenths: 125 shows as 12.5, and 100 shows as 10
                        // because "#,0.#" drops a zero tenths digit.
                        return ((arg7) / 10d).ToString("#,0.#") +
                            " " + Resources.PercentUnitNoDecimal;
                    }

                case CompareTargets.TimeCount:
                    {
                        return (arg7).ToString("#,0") +
                            " " + Resources.MillisecondUnit;
                    }

                case CompareTargets.CommandPressure:
                case CompareTargets.ActualPressure:
                case CompareTargets.PressureFollowingError:
                    {
                        // The divisor is the parameter read by GetValue(3, 39); zero there falls
                        // back to ADUnit, which keeps the division defined and makes the result
                        // arg7 * 10 / 27888.
                        adDenominator = (Int32)BlockEditorManager.Instance.Params.GetValue(3, 39);
                        if (adDenominator == 0)
                        {
                            adDenominator = ADUnit;
                        }

                        // The middle factor is ADUnit over the divisor, kept as a fraction. For
                        // example, with the divisor equal to ADUnit and arg7 = 27888, this gives
                        // 27888 * 1 * 10 / 27888 = 10, which displays as "10".
                        adToPressureValue = Math.Round(arg7 * ((double)ADUnit / adDenominator) * 10d / ADUnit, 4, MidpointRounding.AwayFromZero);
                        // The ADUnit factors cancel, so the value equals arg7 * 10 / divisor,
                        // rounded to 4 decimals away from zero and shown with at most 2; for
                        // example arg7 = 5000 with divisor 20000 gives "2.5".
                        return (adToPressureValue).ToString("#,0.##") +
                            " " + Resources.VoltUnit;
                    }

                case CompareTargets.InputSignal:
                    {
                        // Signal targets have no single number, so the value column shows the
                        // target's own label instead of Arg7.
                        return EnumDisplayNameAttribute.GetLabel(CompareTargets.InputSignal);
                    }

                case CompareTargets.OutputSignal:
                    {
                        return EnumDisplayNameAttribute.GetLabel(CompareTargets.OutputSignal);
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// 表示用の比較値の単位を取得する
        /// </summary>
        /// <param name="item">対象のブロック情報</param>
        /// <returns>表示用の比較値の単位</returns>
        public static string GetCompareValueUnit(BlockItem item)
        {
            // Uses the same target groups as GetActualCompareValue but returns only the unit text;
            // signal targets and unknown codes give an empty string.
            switch ((CompareTargets)item.Block.Arg1)
            {
                case CompareTargets.CommandPosition:
                case CompareTargets.ActualPosition:
                case CompareTargets.PositionFollowingError:
                    {
                        return " [" + Resources.CommandUnit + "]";
                    }

                case CompareTargets.CommandSpeed:
                case CompareTargets.ActualSpeed:
                    {
                        return " [" + BlockEditorManager.Instance.VelocityUnit + "]";
                    }

                case CompareTargets.CommandTorque:
                    {
                        return "[0.1%]";
                    }

                case CompareTargets.TimeCount:
                    {
                        return Resources.MillisecondUnit;
                    }

                case CompareTargets.CommandPressure:
                case CompareTargets.ActualPressure:
                case CompareTargets.PressureFollowingError:
                    {
                        // Pressure targets return PressureGoalUnit here, a different resource from
                        // the VoltUnit that GetActualCompareValue appends to its converted value.
                        return Resources.PressureGoalUnit;
                    }

                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Binds the page to a block and must run before any instance property is read, since they
        /// all dereference currentItem; a null selected throws at the first Block access. It sets
        /// the same heights and flags as the CompareTarget setter but keeps Arg7 and the signal
        /// fields exactly as stored.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            switch (this.currentItem.Block.Arg1)
            {
                case (byte)CompareTargets.InputSignal:
                    {
                        // The operator is forced to Equal through the setter, so loading a
                        // signal-target block also calls UndoManager.Instance.Do and the item's
                        // ParameterChanged, even when Arg2 already holds Equal.
                        this.CompareOperator = CompareOperators73h.Equal;
                        this.CompareOperatorComboEnabled = false;
                        this.CompareTargetInputEnabled = true;

                        this.CompareTargetInputHeight = 30;
                        this.CompareTargetOutputHeight = 0;
                        this.CompareTargetOtherHeight = 0;
                        break;
                    }
                case (byte)CompareTargets.OutputSignal:
                    {
                        this.CompareOperator = CompareOperators73h.Equal;
                        this.CompareOperatorComboEnabled = false;
                        this.CompareTargetOutputEnabled = true;

                        this.CompareTargetInputHeight = 0;
                        this.CompareTargetOutputHeight = 30;
                        this.CompareTargetOtherHeight = 0;
                        break;
                    }

                default:
                    {
                        // Numeric targets enable the operator combo again and keep the stored
                        // operator and Arg7 value unchanged.
                        this.CompareOperatorComboEnabled = true;
                        this.CompareTargetOtherEnabled = true;

                        this.CompareTargetInputHeight = 0;
                        this.CompareTargetOutputHeight = 0;
                        this.CompareTargetOtherHeight = 30;

                        break;
                    }
            }

            // A single full refresh after currentItem is swapped updates every bound value,
            // including the heights, which have no notification of their own.
            this.RaiseAllPropertyChanged();
        }

        /// <summary>
        /// 対象コマンドが変更された。
        /// </summary>
        public override void ParameterChanged()
        {
            // The Block-backed properties hold no copies and are recomputed on every read, so
            // refreshing them all shows whatever the item now contains.
            this.RaiseAllPropertyChanged();
        }
    }
}

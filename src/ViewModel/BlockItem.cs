/*
 * Presents one block of a block program to a WPF view. It wraps a Block model, checks the block's
 * code byte against the kinds allowed for the current block version, and turns that kind into
 * display text, colors and Visibility values for the parts of the row. Per-kind parameter texts,
 * conditions and warnings come from static BlockSettingXXh helpers, and from PageVMBase for a few
 * kinds; each helper receives this item and reads its Block. Parameter texts are cached in the
 * Param and ParamTitle properties and are refreshed only by ParameterChanged, so any change to the
 * Block must be followed by ParameterChanged or a full property-changed raise before the view
 * updates. IndexChanged keeps stored block-number references in step when blocks at or after a
 * position shift by an offset.
 */
using BlockEditor2.Attributes;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using BlockEditor2.ViewModel.Pages;
using SolriroUI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BlockEditor2.ViewModel
{
    /// <summary>
    /// Most properties are recomputed from Type on every read, and Type itself reads the global
    /// block version, so the kind is never cached. The Param and ParamTitle texts are cached
    /// values. Color, BgColor, FontWeight, IsCurrent, RightClickInsert and IsCopy hold their own
    /// state and raise a notification when set.
    /// </summary>
    public class BlockItem : ViewModelBase
    {
        /// <summary>ブロック機能種別</summary>
        public enum BlockFunctionTypes
        {
            /// <summary>
            /// Each member's numeric value is the code byte stored in Block.Code, and Type casts
            /// that byte straight to this enum, so every value here must match the byte the model
            /// uses.
            /// </summary>
            [EnumDisplayName("BlockItemName01h")] Block01h                  = 0x01,
            [EnumDisplayName("BlockItemName02h")] Block02h                  = 0x02,
            [EnumDisplayName("BlockItemName03h")] Block03h                  = 0x03,
            [EnumDisplayName("BlockItemName04h")] Block04h                  = 0x04,
            [EnumDisplayName("BlockItemName05h")] Block05h                  = 0x05,
            [EnumDisplayName("BlockItemName06h")] Block06h                  = 0x06,
            [EnumDisplayName("BlockItemName07h")] Block07h                  = 0x07,
            [EnumDisplayName("BlockItemName08h")] Block08h                  = 0x08,
            [EnumDisplayName("BlockItemName09h")] Block09h                  = 0x09,
            [EnumDisplayName("BlockItemName0Ah")] Block0Ah                  = 0x0A,
            /// <summary>
            /// Block0Bh and Block0Ch carry the same display-name key as Block0Ah, so TypeString
            /// returns the same label for all three.
            /// </summary>
            [EnumDisplayName("BlockItemName0Ah")] Block0Bh                  = 0x0B,
            [EnumDisplayName("BlockItemName0Ah")] Block0Ch                  = 0x0C,
            [EnumDisplayName("BlockItemName60h")] Block60h                  = 0x60,
            [EnumDisplayName("BlockItemName61h")] Block61h                  = 0x61,
            [EnumDisplayName("BlockItemName62h")] Block62h                  = 0x62,
            [EnumDisplayName("BlockItemName70h")] Block70h                  = 0x70,
            [EnumDisplayName("BlockItemName71h")] Block71h                  = 0x71,
            [EnumDisplayName("BlockItemName72h")] Block72h                  = 0x72,
            [EnumDisplayName("BlockItemName73h")] Block73h                  = 0x73,
            [EnumDisplayName("BlockItemName74h")] Block74h                  = 0x74,
            [EnumDisplayName("BlockItemName75h")] Block75h                  = 0x75,
            [EnumDisplayName("BlockItemName76h")] Block76h                  = 0x76,
            /// <summary>
            /// Empty is code 0x00 and appears in both version lists, so under either version a zero
            /// code is shown as Empty rather than as unsupported.
            /// </summary>
            [EnumDisplayName("BlockItemNameEmpty")] Empty                   = 0x00,
            /// <summary>
            /// BlockUnsupported is not in either list; Type returns it for any code the current
            /// version's list lacks, and that includes 0xFF itself.
            /// </summary>
            [EnumDisplayName("BlockItemNameUnsupported")] BlockUnsupported  = 0xFF,
        }
        /// <summary>
        /// Maps the block version to the kinds allowed in it: version 0 allows Empty and 01h–0Ch,
        /// and version 1 adds 60h–62h and 70h–76h. The getter builds a fresh dictionary on every
        /// read, so editing a returned list has no effect on later callers. A version other than 0
        /// or 1 makes the indexer in Type throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, List<BlockFunctionTypes>> SupportedBlocks {
            get => new Dictionary<int, List<BlockFunctionTypes>>(){
                { 0, new List<BlockFunctionTypes>{
                    BlockFunctionTypes.Empty,
                    BlockFunctionTypes.Block01h,                    BlockFunctionTypes.Block02h,                    BlockFunctionTypes.Block03h,
                    BlockFunctionTypes.Block04h,                    BlockFunctionTypes.Block05h,                    BlockFunctionTypes.Block06h,
                    BlockFunctionTypes.Block07h,                    BlockFunctionTypes.Block08h,                    BlockFunctionTypes.Block09h,
                    BlockFunctionTypes.Block0Ah,                    BlockFunctionTypes.Block0Bh,                    BlockFunctionTypes.Block0Ch,
                } },
            { 1, new List<BlockFunctionTypes>{ BlockFunctionTypes.Empty,
                    BlockFunctionTypes.Block01h,                    BlockFunctionTypes.Block02h,                    BlockFunctionTypes.Block03h,
                    BlockFunctionTypes.Block04h,                    BlockFunctionTypes.Block05h,                    BlockFunctionTypes.Block06h,
                    BlockFunctionTypes.Block07h,                    BlockFunctionTypes.Block08h,                    BlockFunctionTypes.Block09h,
                    BlockFunctionTypes.Block0Ah,                    BlockFunctionTypes.Block0Bh,                    BlockFunctionTypes.Block0Ch,
                    BlockFunctionTypes.Block60h,                    BlockFunctionTypes.Block61h,                    BlockFunctionTypes.Block62h,                    BlockFunctionTypes.Block70h,
                    BlockFunctionTypes.Block71h,                    BlockFunctionTypes.Block72h,                    BlockFunctionTypes.Block73h,                    BlockFunctionTypes.Block74h,
                    BlockFunctionTypes.Block75h,                    BlockFunctionTypes.Block76h
                } } };
        }
        /// <summary>
        /// Gives the kind of this block under the current version and recomputes it on each read.
        /// Example: Block.Code 0x70 gives Block70h when BlockVersion is 1, but BlockUnsupported
        /// when it is 0, because version 0's list stops at 0Ch. Every property that switches on
        /// Type changes with it, so a version change needs a full property-changed raise to reach
        /// the view.
        /// </summary>
        public BlockFunctionTypes Type
        {
            get
            {
                List<BlockFunctionTypes> supported = SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                // Compares the raw byte with each allowed kind's numeric value, so the cast below
                // runs only for a code that names an allowed member.
                if (supported.Any(b => Block.Code == (byte)b))
                {
                    return (BlockFunctionTypes)Block.Code;
                }
                else
                {
                    return BlockFunctionTypes.BlockUnsupported;
                }
            }
        }
        /// <summary>
        /// Localized label, looked up through the EnumDisplayName key on the current Type.
        /// </summary>
        public string TypeString
        {
            get { return EnumDisplayNameAttribute.GetLabel(Type); }
        }
        public string Name { get; set; }
        /// <summary>
        /// Position of the block, taken from the model's Index; there is no setter here, so the
        /// number can only change through the model.
        /// </summary>
        public int No
        {
            get { return block.Index; }
        }
        /// <summary>
        /// Parameter texts and their titles are plain cached values. ParameterChanged writes them,
        /// and the private setters raise no notification, so the view sees new values only through
        /// the RaiseAllPropertyChanged that ParameterChanged issues. Param5, Param6 and their
        /// titles are written only for Block08h and Block74h.
        /// </summary>
        public string Param1 { get; private set; }
        public string Param2 { get; private set; }
        public string Param3 { get; private set; }
        public string Param4 { get; private set; }
        public string Param5 { get; private set; }
        public string Param6 { get; private set; }
        public string ParamTitle1 { get; private set; }
        public string ParamTitle2 { get; private set; }
        public string ParamTitle3 { get; private set; }
        public string ParamTitle4 { get; private set; }
        public string ParamTitle5 { get; private set; }
        public string ParamTitle6 { get; private set; }

        /// <summary>
        /// Shown for Block08h and Block74h, which are the same two kinds whose ParameterChanged
        /// branch fills Param5 and Param6.
        /// </summary>
        public Visibility OutSignalVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block08h:
                    case BlockFunctionTypes.Block74h:
                        return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Text of the block or blocks this block refers to, looked up in
        /// BlockItemsSelections.Instance.Blocks by stored index. For 70h it is a range that starts
        /// at Arg6 and spans Arg1 entries.
        /// </summary>
        public string JumpTo
        {
            get
            {
                switch(Type)
                {
                    case BlockFunctionTypes.Block70h:
                        {
                            string sequenceFrom = BlockItemsSelections.Instance.Blocks[Block.Arg6];
                            // The end index is Arg6 + Arg1 - 1. Example: Arg6 = 3 and Arg1 = 4
                            // give entries 3 to 6. If Blocks has only 5 entries, index 6 is out of
                            // range, and the end becomes "6 : " followed by the localized
                            // invalid-name text instead of a lookup.
                            string sequenceTo = (Block.Arg6 + Block.Arg1 - 1 < BlockItemsSelections.Instance.Blocks.Count) ? BlockItemsSelections.Instance.Blocks[Block.Arg6 + Block.Arg1 - 1] : $"{(Block.Arg6 + Block.Arg1 - 1)} : {Properties.Resources.BlockItemNameInvalid}";
                            return $"{sequenceFrom} to {sequenceTo}";
                        }
                    case BlockFunctionTypes.Block09h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block71h:
                        // 09h–0Ch and 71h name a single target whose index is held in Arg2_4;
                        // IndexChanged keeps that index in step when blocks shift.
                        return BlockItemsSelections.Instance.Blocks[Block.Arg2_4];
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Covers the same kinds for which JumpTo looks up a target text.
        /// </summary>
        public Visibility JumpToVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block09h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block70h:
                    case BlockFunctionTypes.Block71h:
                        return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Condition text comes from the per-kind setting helper. 0Ah, 0Bh and 0Ch share
        /// BlockSetting0Ah's formatter, and any kind not listed yields an empty string.
        /// </summary>
        public string Condition
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:   return BlockSetting0Ah.GetConditionString(this);
                    case BlockFunctionTypes.Block71h:   return BlockSetting71h.GetConditionString(this);
                    case BlockFunctionTypes.Block72h:   return BlockSetting72h.GetConditionString(this);
                    case BlockFunctionTypes.Block73h:   return BlockSetting73h.GetConditionString(this);
                    case BlockFunctionTypes.Block75h:   return BlockSetting75h.GetConditionString(this);
                    case BlockFunctionTypes.Block76h:   return BlockSetting76h.GetConditionString(this);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Lists the same eight kinds that Condition formats.
        /// </summary>
        public Visibility ConditionVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block71h:
                    case BlockFunctionTypes.Block72h:
                    case BlockFunctionTypes.Block73h:
                    case BlockFunctionTypes.Block75h:
                    case BlockFunctionTypes.Block76h:
                        return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Fixed "(ELSE)" marker for 71h and 0Ah–0Ch; whether it is shown is decided separately by
        /// ElseConditionVisibility.
        /// </summary>
        public string ElseCondition
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block71h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                        {
                            return "(ELSE)";
                        }
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Only 70h has a timeout text. Its target block's index is stored in Arg7_Byte2, which
        /// IndexChanged also shifts.
        /// </summary>
        public string TimeOutCondition
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block70h:
                        {
                            return $"(TIMEOUT [{BlockItemsSelections.Instance.Blocks[Block.Arg7_Byte2]}])";
                        }
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// For 71h and 0Ah–0Ch the else row appears only when BlockSetting0Ah.CanGoNext(this) is
        /// true, so 71h is also judged by the 0Ah helper. 70h is always Visible; for 70h,
        /// ElseCondition is empty and TimeOutCondition carries the text.
        /// </summary>
        public Visibility ElseConditionVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block71h:
                        {
                            if (BlockSetting0Ah.CanGoNext(this))
                            { return Visibility.Visible; }
                            return Visibility.Collapsed;
                        }
                    case BlockFunctionTypes.Block70h:
                        return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// While the row is current (IsCurrent is Visible), the getter returns the value last given
        /// to the setter. Otherwise it ignores that value and derives LightGray for Empty and Black
        /// for every other kind. The IsCurrent setter raises only IsCurrent, so a binding to Color
        /// re-reads it only after Color or all properties are raised.
        /// </summary>
        public string Color
        {
            get {
                if(IsCurrent == Visibility.Visible)
                {
                    return color;
                }
                switch(Type)
                {
                    case BlockFunctionTypes.Empty:
                        {
                            return "LightGray";
                        }
                    default:
                        {
                            return "Black";
                        }
                }
            }
            set
            {
                color = value;
                OnPropertyChanged(() => Color);
            }
        }
        /// <summary>
        /// Same kind-based color as Color's fallback, but never replaced by the current-row color.
        /// </summary>
        public string NoColor
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Empty:
                        {
                            return "LightGray";
                        }
                    default:
                        {
                            return "Black";
                        }
                }
            }
        }
        /// <summary>
        /// Stored and notified as set; the constructor starts it at White, and this class never
        /// derives it from the block.
        /// </summary>
        public string BgColor {
            get { return bgColor; }
            set
            {
                bgColor = value;
                OnPropertyChanged(() => BgColor);
            }
        }
        /// <summary>
        /// Stored and notified as set; the constructor starts it at Normal, and no other code in
        /// this class changes it.
        /// </summary>
        public string FontWeight
        {
            get { return fontWeight; }
            set
            {
                fontWeight = value;
                OnPropertyChanged(() => FontWeight);
            }
        }

        /// <summary>
        /// For the listed kinds, the stop mark is hidden when Arg5_H is 1 and shown for any other
        /// value. Unlisted kinds, including 09h, 0Bh, 0Ch, 72h, 73h, 76h and Empty, never show it.
        /// </summary>
        public Visibility StopVisibility
        {
            get {
                switch (Type)
                {
                    case BlockFunctionTypes.Block01h:
                    case BlockFunctionTypes.Block02h:
                    case BlockFunctionTypes.Block03h:
                    case BlockFunctionTypes.Block04h:
                    case BlockFunctionTypes.Block05h:
                    case BlockFunctionTypes.Block06h:
                    case BlockFunctionTypes.Block07h:
                    case BlockFunctionTypes.Block08h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block60h:
                    case BlockFunctionTypes.Block61h:
                    case BlockFunctionTypes.Block62h:
                    case BlockFunctionTypes.Block70h:
                    case BlockFunctionTypes.Block71h:
                    case BlockFunctionTypes.Block74h:
                    case BlockFunctionTypes.Block75h:
                        {
                            // Every kind in this list is also in BottomDashLineVisibility's list,
                            // so Arg5_H = 1 trades the stop mark for a bottom line, and Arg5_L
                            // then picks solid or dashed.
                            if (Block.Arg5_H == 1)
                            {
                                return Visibility.Collapsed;
                            }
                            return Visibility.Visible;
                        }
                    case BlockFunctionTypes.BlockUnsupported:
                        return Visibility.Collapsed;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// The top connector is hidden for Empty, unsupported codes, 72h, 73h and 76h, and shown
        /// for every other kind.
        /// </summary>
        public Visibility TopLineVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Empty:
                    case BlockFunctionTypes.Block72h:
                    case BlockFunctionTypes.Block73h:
                    case BlockFunctionTypes.Block76h:
                    case BlockFunctionTypes.BlockUnsupported:
                        return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Solid bottom line, shown for the listed kinds only when Arg5_H and Arg5_L are both 1.
        /// Together with StopVisibility and the dashed line, a kind such as 01h shows: the stop
        /// mark when Arg5_H is not 1; the solid line when Arg5_H = 1 and Arg5_L = 1; the dashed
        /// line when Arg5_H = 1 and Arg5_L = 0; and neither when Arg5_H = 1 with any other Arg5_L.
        /// </summary>
        public Visibility BottomLineVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block01h:
                    case BlockFunctionTypes.Block02h:
                    case BlockFunctionTypes.Block03h:
                    case BlockFunctionTypes.Block04h:
                    case BlockFunctionTypes.Block05h:
                    case BlockFunctionTypes.Block06h:
                    case BlockFunctionTypes.Block07h:
                    case BlockFunctionTypes.Block08h:
                    case BlockFunctionTypes.Block60h:
                    case BlockFunctionTypes.Block61h:
                    case BlockFunctionTypes.Block62h:
                    case BlockFunctionTypes.Block74h:
                    case BlockFunctionTypes.Block75h:
                        {
                            if (Block.Arg5_H == 1 && Block.Arg5_L == 1)
                            {
                                return Visibility.Visible;
                            }
                            return Visibility.Collapsed;
                        }
                    // These kinds never get a solid bottom line, whatever Arg5 holds.
                    case BlockFunctionTypes.Empty:
                    case BlockFunctionTypes.Block09h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block70h:
                    case BlockFunctionTypes.Block71h:
                    case BlockFunctionTypes.Block72h:
                    case BlockFunctionTypes.Block73h:
                    case BlockFunctionTypes.Block76h:
                    case BlockFunctionTypes.BlockUnsupported:
                        return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Dashed bottom line, shown for the listed kinds only when Arg5_H is 1 and Arg5_L is 0.
        /// This list includes 0Ah–0Ch, 70h and 71h, which the solid-line list excludes. For those
        /// kinds, Arg5_H = 1 with Arg5_L = 1 therefore shows no bottom line and no stop mark.
        /// </summary>
        public Visibility BottomDashLineVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block01h:
                    case BlockFunctionTypes.Block02h:
                    case BlockFunctionTypes.Block03h:
                    case BlockFunctionTypes.Block04h:
                    case BlockFunctionTypes.Block05h:
                    case BlockFunctionTypes.Block06h:
                    case BlockFunctionTypes.Block07h:
                    case BlockFunctionTypes.Block08h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block60h:
                    case BlockFunctionTypes.Block61h:
                    case BlockFunctionTypes.Block62h:
                    case BlockFunctionTypes.Block70h:
                    case BlockFunctionTypes.Block71h:
                    case BlockFunctionTypes.Block74h:
                    case BlockFunctionTypes.Block75h:
                        {
                            if (Block.Arg5_H == 1 && Block.Arg5_L == 0)
                            {
                                return Visibility.Visible;
                            }
                            return Visibility.Collapsed;
                        }
                    case BlockFunctionTypes.Empty:
                    case BlockFunctionTypes.Block09h:
                    case BlockFunctionTypes.Block72h:
                    case BlockFunctionTypes.Block73h:
                    case BlockFunctionTypes.Block76h:
                    case BlockFunctionTypes.BlockUnsupported:
                        return Visibility.Collapsed;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// The parameter area is visible for 01h–07h, 60h–62h, 72h, 75h and 76h and collapsed for
        /// the rest. That includes 08h and 74h, whose six parameters are still computed.
        /// </summary>
        public Visibility ParamVisibility
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Empty:
                    case BlockFunctionTypes.Block08h:
                    case BlockFunctionTypes.Block09h:
                    case BlockFunctionTypes.Block0Ah:
                    case BlockFunctionTypes.Block0Bh:
                    case BlockFunctionTypes.Block0Ch:
                    case BlockFunctionTypes.Block70h:
                    case BlockFunctionTypes.Block71h:
                    case BlockFunctionTypes.Block73h:
                    case BlockFunctionTypes.Block74h:
                    case BlockFunctionTypes.BlockUnsupported:
                        return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Visible marks the current row. Besides raising IsCurrent, it switches what Color returns
        /// between the stored color and the kind-based default.
        /// </summary>
        public Visibility IsCurrent {
            get { return isCurrent; }
            set {
                isCurrent = value;
                OnPropertyChanged(() => IsCurrent);
            }
        }
        /// <summary>
        /// Label text, initialized from the localized Insert resource. The constructor writes the
        /// field directly, so no notification is raised at that point.
        /// </summary>
        public string RightClickInsert {
            get { return rightClickInsert; }
            set {
                rightClickInsert = value;
                OnPropertyChanged(() => RightClickInsert);
            }
        }
        public bool IsCopy
        {
            get => isCopy;
            set
            {
                isCopy = value;
                OnPropertyChanged(() => IsCopy);
            }
        }
        bool isCopy = false;
        /// <summary>
        /// Computed on each read by the per-kind helper; kinds without a helper are never warnings.
        /// Because the value is not stored, callers use WarningChanged to make the view re-read it.
        /// </summary>
        public bool IsWarning
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block01h: return BlockSetting01h.GetWarning(this);
                    case BlockFunctionTypes.Block02h: return BlockSetting02h.GetWarning(this);
                    case BlockFunctionTypes.Block03h: return BlockSetting03h.GetWarning(this);
                    case BlockFunctionTypes.Block09h: return BlockSetting09h.GetWarning(this);
                    case BlockFunctionTypes.Block0Ah: return BlockSetting0Ah.GetWarning(this);
                    case BlockFunctionTypes.Block70h: return BlockSetting70h.GetWarning(this);
                    case BlockFunctionTypes.Block71h: return BlockSetting71h.GetWarning(this);
                    case BlockFunctionTypes.Block72h: return BlockSetting72h.GetWarning(this);
                    case BlockFunctionTypes.Block75h: return BlockSetting75h.GetWarning(this);
                    case BlockFunctionTypes.Block76h: return BlockSetting76h.GetWarning(this);
                }
                return false;
            }
        }

        /// <summary>
        /// Text from the helper for 72h, 73h or 76h, which are the same kinds whose top connector
        /// is hidden; all other kinds give an empty string.
        /// </summary>
        public string PreviousLosicalOperationString
        {
            get
            {
                switch (Type)
                {
                    case BlockFunctionTypes.Block72h: return BlockSetting72h.GetPreviousLosicalOperationString(this);
                    case BlockFunctionTypes.Block73h: return BlockSetting73h.GetPreviousLosicalOperationString(this);
                    case BlockFunctionTypes.Block76h: return BlockSetting76h.GetPreviousLosicalOperationString(this);
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// Order matters here. block must be set before ParameterChanged, because that call and
        /// every Type read go through Block, and Type also needs
        /// BlockEditorManager.Instance.BlockVersion to be 0 or 1 already. Color is stored as Black,
        /// but that stored value shows only once IsCurrent becomes Visible.
        /// </summary>
        internal BlockItem(Block b)
        {
            IsCurrent = Visibility.Collapsed;
            this.block = b;
            rightClickInsert = Properties.Resources.Insert;
            Color = "Black";
            FontWeight = "Normal";
            BgColor = "White";
            // Fills the Param texts from the wrapped block and raises all properties, so a new
            // item binds with complete values.
            ParameterChanged();
        }
        /// <summary>
        /// Exposes the wrapped model to the setting helpers in this assembly; within this class it
        /// is assigned only in the constructor.
        /// </summary>
        internal Block Block
        {
            get { return block; }
        }

        /// <summary>
        /// Resets the model to the given kind through Block.ClearAs, then recomputes the cached
        /// parameter texts so the view matches the new kind.
        /// </summary>
        public void ClearAs(BlockFunctionTypes type)
        {
            Block.ClearAs(type);
            ParameterChanged();
            RaiseAllPropertyChanged();
        }
        /// <summary>
        /// Copies this block's First and Second into the target's own Block, then refreshes the
        /// target. The target keeps its Block object, and this item is neither changed nor
        /// notified.
        /// </summary>
        public void CopyTo(BlockItem item)
        {
            item.Block.First = Block.First;
            item.Block.Second = Block.Second;
            item.ParameterChanged();
            item.RaiseAllPropertyChanged();
        }
        /// <summary>
        /// Shifts stored block-number references after blocks at or after start move by direction.
        /// Each reference that is &gt;= start gets direction added, but only if the result stays
        /// within 0–0xFF; otherwise it is left as it was. Example: start = 5 and direction = +1
        /// turn a target of 7 into 8, leave 3 alone, and leave 255 at 255 because 256 is out of
        /// range. No notification is raised, so JumpTo and the Param texts update only after
        /// ParameterChanged or another raise.
        /// </summary>
        public void IndexChanged(int start, int direction)
        {
            switch (Type)
            {
                // 09h–0Ch hold a single target in Arg2_4; although the field is a ushort, it is
                // still kept to the byte range 0–0xFF.
                case BlockFunctionTypes.Block09h:
                case BlockFunctionTypes.Block0Ah:
                case BlockFunctionTypes.Block0Bh:
                case BlockFunctionTypes.Block0Ch:
                    {
                        if (start <= block.Arg2_4)
                        {
                            int value = block.Arg2_4 + direction;
                            // The range check uses int arithmetic before the narrowing cast, so a
                            // shift past either end is dropped instead of wrapping. Example: 0
                            // with direction -1 gives -1, which is rejected.
                            if (value >= 0 && value <= 0xFF)
                            {
                                block.Arg2_4 = (ushort)value;
                            }
                        }
                        break;
                    }
                // 70h holds two references, the start of its range in Arg6 and the timeout target
                // in Arg7_Byte2, and each is compared with start and shifted on its own.
                case BlockFunctionTypes.Block70h:
                    {
                        //---------------
                        // BlockSetting70h
                        //---------------
                        // シーケンス番号
                        if (start <= block.Arg6)
                        {
                            int value = block.Arg6 + direction;
                            if (value >= 0 && value <= 0xFF)
                            {
                                block.Arg6 = (byte)value;
                            }
                        }
                        // タイムアウト遷移先ブロック番号
                        if (start <= block.Arg7_Byte2)
                        {
                            int value = block.Arg7_Byte2 + direction;
                            if (value >= 0 && value <= 0xFF)
                            {
                                block.Arg7_Byte2 = (byte)value;
                            }
                        }
                        break;
                    }
                // 71h shifts both Arg6 and its target in Arg2_4, and each is checked against start
                // on its own value.
                case BlockFunctionTypes.Block71h:
                    {
                        //---------------
                        // BlockSetting71h
                        //---------------
                        // シーケンス番号
                        if (start <= block.Arg6)
                        {
                            int value = block.Arg6 + direction;
                            if (value >= 0 && value <= 0xFF)
                            {
                                block.Arg6 = (byte)value;
                            }
                        }
                        // YES
                        if (start <= block.Arg2_4)
                        {
                            int value = block.Arg2_4 + direction;
                            if (value >= 0 && value <= 0xFF)
                            {
                                block.Arg2_4 = (ushort)value;
                            }
                        }
                        break;
                    }
                // 72h, 75h and 76h keep one reference in Arg6; all other kinds hold none and are
                // left untouched.
                case BlockFunctionTypes.Block72h:
                case BlockFunctionTypes.Block75h:
                case BlockFunctionTypes.Block76h:
                    {
                        //---------------
                        // BlockSetting72h、75h、76h
                        //---------------
                        // ブロックNo.
                        if (start <= block.Arg6)
                        {
                            int value = block.Arg6 + direction;
                            if (value >= 0 && value <= 0xFF)
                            {
                                block.Arg6 = (byte)value;
                            }
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// IsWarning is computed, so this only tells the view to re-read it; call it after anything
        /// a warning helper depends on has changed.
        /// </summary>
        public void WarningChanged()
        {
            OnPropertyChanged(() => IsWarning);
        }
        /// <summary>
        /// Recomputes the cached parameter texts for the current Type from the matching static
        /// helper, then raises every property, so the view re-reads these texts together with all
        /// the computed properties.
        /// </summary>
        public void ParameterChanged()
        {
            switch (Type)
            {
                case BlockFunctionTypes.Block01h:
                    Param1 = BlockSetting01h.GetParam1(this);
                    Param2 = BlockSetting01h.GetParam2(this);
                    Param3 = BlockSetting01h.GetParam3(this);
                    Param4 = BlockSetting01h.GetParam4(this);
                    ParamTitle1 = BlockSetting01h.GetParamTitle1();
                    ParamTitle2 = BlockSetting01h.GetParamTitle2();
                    ParamTitle3 = BlockSetting01h.GetParamTitle3();
                    ParamTitle4 = BlockSetting01h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block02h:
                    Param1 = BlockSetting02h.GetParam1(this);
                    Param2 = BlockSetting02h.GetParam2(this);
                    Param3 = BlockSetting02h.GetParam3(this);
                    Param4 = BlockSetting02h.GetParam4(this);
                    ParamTitle1 = BlockSetting02h.GetParamTitle1();
                    ParamTitle2 = BlockSetting02h.GetParamTitle2();
                    ParamTitle3 = BlockSetting02h.GetParamTitle3();
                    ParamTitle4 = BlockSetting02h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block03h:
                    Param1 = BlockSetting03h.GetParam1(this);
                    Param2 = BlockSetting03h.GetParam2(this);
                    Param3 = BlockSetting03h.GetParam3(this);
                    Param4 = BlockSetting03h.GetParam4(this);
                    ParamTitle1 = BlockSetting03h.GetParamTitle1();
                    ParamTitle2 = BlockSetting03h.GetParamTitle2();
                    ParamTitle3 = BlockSetting03h.GetParamTitle3();
                    ParamTitle4 = BlockSetting03h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block04h:
                    Param1 = BlockSetting04h.GetParam1(this);
                    Param2 = BlockSetting04h.GetParam2(this);
                    Param3 = BlockSetting04h.GetParam3(this);
                    Param4 = BlockSetting04h.GetParam4(this);
                    ParamTitle1 = BlockSetting04h.GetParamTitle1();
                    ParamTitle2 = BlockSetting04h.GetParamTitle2();
                    ParamTitle3 = BlockSetting04h.GetParamTitle3();
                    ParamTitle4 = BlockSetting04h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block05h:
                    Param1 = BlockSetting05h.GetParam1(this);
                    Param2 = BlockSetting05h.GetParam2(this);
                    Param3 = BlockSetting05h.GetParam3(this);
                    Param4 = BlockSetting05h.GetParam4(this);
                    ParamTitle1 = BlockSetting05h.GetParamTitle1();
                    ParamTitle2 = BlockSetting05h.GetParamTitle2();
                    ParamTitle3 = BlockSetting05h.GetParamTitle3();
                    ParamTitle4 = BlockSetting05h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block06h:
                    Param1 = BlockSetting06h.GetParam1(this);
                    Param2 = BlockSetting06h.GetParam2(this);
                    Param3 = BlockSetting06h.GetParam3(this);
                    Param4 = BlockSetting06h.GetParam4(this);
                    ParamTitle1 = BlockSetting06h.GetParamTitle1();
                    ParamTitle2 = BlockSetting06h.GetParamTitle2();
                    ParamTitle3 = BlockSetting06h.GetParamTitle3();
                    ParamTitle4 = BlockSetting06h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block07h:
                    Param1 = BlockSetting07h.GetParam1(this);
                    Param2 = BlockSetting07h.GetParam2(this);
                    Param3 = BlockSetting07h.GetParam3(this);
                    Param4 = BlockSetting07h.GetParam4(this);
                    ParamTitle1 = BlockSetting07h.GetParamTitle1();
                    ParamTitle2 = BlockSetting07h.GetParamTitle2();
                    ParamTitle3 = BlockSetting07h.GetParamTitle3();
                    ParamTitle4 = BlockSetting07h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block08h:
                    Param1 = BlockSetting08h.GetParam1(this);
                    Param2 = BlockSetting08h.GetParam2(this);
                    Param3 = BlockSetting08h.GetParam3(this);
                    Param4 = BlockSetting08h.GetParam4(this);
                    Param5 = BlockSetting08h.GetParam5(this);
                    Param6 = BlockSetting08h.GetParam6(this);
                    ParamTitle1 = BlockSetting08h.GetParamTitle1();
                    ParamTitle2 = BlockSetting08h.GetParamTitle2();
                    ParamTitle3 = BlockSetting08h.GetParamTitle3();
                    ParamTitle4 = BlockSetting08h.GetParamTitle4();
                    ParamTitle5 = BlockSetting08h.GetParamTitle5();
                    ParamTitle6 = BlockSetting08h.GetParamTitle6();
                    break;
                case BlockFunctionTypes.Block09h:
                    Param1 = BlockSetting09h.GetParam1(this);
                    Param2 = BlockSetting09h.GetParam2(this);
                    Param3 = BlockSetting09h.GetParam3(this);
                    Param4 = BlockSetting09h.GetParam4(this);
                    ParamTitle1 = BlockSetting09h.GetParamTitle1();
                    ParamTitle2 = BlockSetting09h.GetParamTitle2();
                    ParamTitle3 = BlockSetting09h.GetParamTitle3();
                    ParamTitle4 = BlockSetting09h.GetParamTitle4();
                    break;
                // 0Ah–0Ch take their parameter texts from PageVMBase and assign no titles, so
                // ParamTitle1–4 keep whatever values they held before.
                case BlockFunctionTypes.Block0Ah:
                case BlockFunctionTypes.Block0Bh:
                case BlockFunctionTypes.Block0Ch:
                    Param1 = PageVMBase.GetParam1(this);
                    Param2 = PageVMBase.GetParam2(this);
                    Param3 = PageVMBase.GetParam3(this);
                    Param4 = PageVMBase.GetParam4(this);
                    break;
                case BlockFunctionTypes.Block60h:
                    Param1 = BlockSetting60h.GetParam1(this);
                    Param2 = BlockSetting60h.GetParam2(this);
                    Param3 = BlockSetting60h.GetParam3(this);
                    Param4 = BlockSetting60h.GetParam4(this);
                    ParamTitle1 = BlockSetting60h.GetParamTitle1();
                    ParamTitle2 = BlockSetting60h.GetParamTitle2();
                    ParamTitle3 = BlockSetting60h.GetParamTitle3();
                    ParamTitle4 = BlockSetting60h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block61h:
                    Param1 = BlockSetting61h.GetParam1(this);
                    Param2 = BlockSetting61h.GetParam2(this);
                    Param3 = BlockSetting61h.GetParam3(this);
                    Param4 = BlockSetting61h.GetParam4(this);
                    ParamTitle1 = BlockSetting61h.GetParamTitle1();
                    ParamTitle2 = BlockSetting61h.GetParamTitle2();
                    ParamTitle3 = BlockSetting61h.GetParamTitle3();
                    ParamTitle4 = BlockSetting61h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block62h:
                    Param1 = BlockSetting62h.GetParam1(this);
                    Param2 = BlockSetting62h.GetParam2(this);
                    Param3 = BlockSetting62h.GetParam3(this);
                    Param4 = BlockSetting62h.GetParam4(this);
                    ParamTitle1 = BlockSetting62h.GetParamTitle1();
                    ParamTitle2 = BlockSetting62h.GetParamTitle2();
                    ParamTitle3 = BlockSetting62h.GetParamTitle3();
                    ParamTitle4 = BlockSetting62h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block70h:
                    Param1 = BlockSetting70h.GetParam1(this);
                    Param2 = BlockSetting70h.GetParam2(this);
                    Param3 = BlockSetting70h.GetParam3(this);
                    Param4 = BlockSetting70h.GetParam4(this);
                    ParamTitle1 = BlockSetting70h.GetParamTitle1();
                    ParamTitle2 = BlockSetting70h.GetParamTitle2();
                    ParamTitle3 = BlockSetting70h.GetParamTitle3();
                    ParamTitle4 = BlockSetting70h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block71h:
                    Param1 = BlockSetting71h.GetParam1(this);
                    Param2 = BlockSetting71h.GetParam2(this);
                    Param3 = BlockSetting71h.GetParam3(this);
                    Param4 = BlockSetting71h.GetParam4(this);
                    ParamTitle1 = BlockSetting71h.GetParamTitle1();
                    ParamTitle2 = BlockSetting71h.GetParamTitle2();
                    ParamTitle3 = BlockSetting71h.GetParamTitle3();
                    ParamTitle4 = BlockSetting71h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block72h:
                    Param1 = BlockSetting72h.GetParam1(this);
                    Param2 = BlockSetting72h.GetParam2(this);
                    Param3 = BlockSetting72h.GetParam3(this);
                    Param4 = BlockSetting72h.GetParam4(this);
                    ParamTitle1 = BlockSetting72h.GetParamTitle1();
                    ParamTitle2 = BlockSetting72h.GetParamTitle2();
                    ParamTitle3 = BlockSetting72h.GetParamTitle3();
                    ParamTitle4 = BlockSetting72h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block73h:
                    Param1 = BlockSetting73h.GetParam1(this);
                    Param2 = BlockSetting73h.GetParam2(this);
                    Param3 = BlockSetting73h.GetParam3(this);
                    Param4 = BlockSetting73h.GetParam4(this);
                    ParamTitle1 = BlockSetting73h.GetParamTitle1();
                    ParamTitle2 = BlockSetting73h.GetParamTitle2();
                    ParamTitle3 = BlockSetting73h.GetParamTitle3();
                    ParamTitle4 = BlockSetting73h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block74h:
                    Param1 = BlockSetting74h.GetParam1(this);
                    Param2 = BlockSetting74h.GetParam2(this);
                    Param3 = BlockSetting74h.GetParam3(this);
                    Param4 = BlockSetting74h.GetParam4(this);
                    Param5 = BlockSetting74h.GetParam5(this);
                    Param6 = BlockSetting74h.GetParam6(this);
                    ParamTitle1 = BlockSetting74h.GetParamTitle1();
                    ParamTitle2 = BlockSetting74h.GetParamTitle2();
                    ParamTitle3 = BlockSetting74h.GetParamTitle3();
                    ParamTitle4 = BlockSetting74h.GetParamTitle4();
                    ParamTitle5 = BlockSetting74h.GetParamTitle5();
                    ParamTitle6 = BlockSetting74h.GetParamTitle6();
                    break;
                case BlockFunctionTypes.Block75h:
                    Param1 = BlockSetting75h.GetParam1(this);
                    Param2 = BlockSetting75h.GetParam2(this);
                    Param3 = BlockSetting75h.GetParam3(this);
                    Param4 = BlockSetting75h.GetParam4(this);
                    ParamTitle1 = BlockSetting75h.GetParamTitle1();
                    ParamTitle2 = BlockSetting75h.GetParamTitle2();
                    ParamTitle3 = BlockSetting75h.GetParamTitle3();
                    ParamTitle4 = BlockSetting75h.GetParamTitle4();
                    break;
                case BlockFunctionTypes.Block76h:
                    Param1 = BlockSetting76h.GetParam1(this);
                    Param2 = BlockSetting76h.GetParam2(this);
                    Param3 = BlockSetting76h.GetParam3(this);
                    Param4 = BlockSetting76h.GetParam4(this);
                    ParamTitle1 = BlockSetting76h.GetParamTitle1();
                    ParamTitle2 = BlockSetting76h.GetParamTitle2();
                    ParamTitle3 = BlockSetting76h.GetParamTitle3();
                    ParamTitle4 = BlockSetting76h.GetParamTitle4();
                    break;
                // Empty also takes its texts from PageVMBase and leaves the titles as they were.
                case BlockFunctionTypes.Empty:
                    Param1 = PageVMBase.GetParam1(this);
                    Param2 = PageVMBase.GetParam2(this);
                    Param3 = PageVMBase.GetParam3(this);
                    Param4 = PageVMBase.GetParam4(this);
                    break;
                // Unsupported codes assign nothing, so every Param text keeps its previous value.
                case BlockFunctionTypes.BlockUnsupported:
                    break;
            }
            // This must come after all the assignments above, because the private setters raise
            // nothing themselves.
            RaiseAllPropertyChanged();
            OnPropertyChanged(() => ParamTitle3);
        }
        /// <summary>
        /// Model wrapped by this item; every Type check and every helper call reads it.
        /// </summary>
        Block block;
        string rightClickInsert;
        Visibility isCurrent;
        string bgColor;
        /// <summary>
        /// Current-row color, which the Color getter returns only while IsCurrent is Visible.
        /// </summary>
        string color;
        string fontWeight;
    }
}

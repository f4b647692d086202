/*
 * Binds the stop flag, run type, pressure goal and two timing selections of one block item to the
 * view, and turns them into display text. UpdateBlockItem sets the item that every instance
 * property uses, so it must run before any binding is read. Each setter passes the item to
 * UndoManager.Instance.Do before it writes a field of item.Block, then calls the item's
 * ParameterChanged and raises notices for itself and for any text derived from it. The static
 * GetParam and GetParamTitle methods produce the same text and headings for any item without
 * needing an instance.
 */
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.ViewModel.Pages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting60h : PageVMBase
    {
        /// <summary>
        /// Scale used in the pressure goal conversion; it also replaces parameter (3, 39) when that
        /// reads 0, which keeps the later division from dividing by zero.
        /// </summary>
        private static readonly int ADUnit = 27888;

        /// <summary>
        /// True when Arg5_H is 0, and any nonzero value reads as false; the setter only ever writes
        /// 0 or 1.
        /// </summary>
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
        /// Offers only Async, although the RunType getter casts whatever byte Arg5_L holds.
        /// </summary>
        public List<RunTypes> RunTypeItems { get => new List<RunTypes> { RunTypes.Async }; }

        public RunTypes RunType
        {
            get { return (RunTypes)this.currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg5_L = (byte)value;
                OnPropertyChanged(() => this.RunType);
                this.currentItem.ParameterChanged();
            }
        }
        public int PressureGoal
        {
            get { return (int)this.currentItem.Block.Arg7; }
            set
            {
                // 変更なければ処理しない
                if ((int)this.currentItem.Block.Arg7 == value)
                    return;

                // Reached only when the value differs, so setting the same value again calls
                // neither Do nor the notices.
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg7 = (uint)value;
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.PressureGoal);
                OnPropertyChanged(() => this.ActualPressureGoal);
            }
        }

        public string PressureGoalUint { get => Properties.Resources.PressureGoalUnit; }
        public string ActualPressureGoal
        {
            get
            {
                int adUnit = Convert.ToInt32(BlockEditorManager.Instance.Params.GetValue(3, 39));
                adUnit = (adUnit == 0) ? ADUnit : adUnit;

                int PressureGoalValue = this.PressureGoal * ADUnit / adUnit;
                return Math.Round((PressureGoalValue * 10.0) / ADUnit, 4, MidpointRounding.AwayFromZero).ToString("#,0.##") + " " + Properties.Resources.VoltUnit;
            }
        }

        public List<PressureTimes> PressureTimeItems
        {
            // Lists every defined PressureTimes value; the selected one is stored as its byte in
            // Arg2.
            get => Enum.GetValues(typeof(PressureTimes)).Cast<PressureTimes>().ToList();
        }

        public PressureTimes PressureTime
        {
            get { return (PressureTimes)this.currentItem.Block.Arg2; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg2 = (byte)value;
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.PressureTime);
                OnPropertyChanged(() => this.ActualPressureTime);
            }
        }
        public string ActualPressureTime
        {
            get
            {
                return GetActualPressureTime(this.currentItem);
            }
        }

        public List<DepressureTimes> DepressureTimeItems { get => Enum.GetValues(typeof(DepressureTimes)).Cast<DepressureTimes>().ToList(); }

        public DepressureTimes DepressureTime
        {
            get { return (DepressureTimes)this.currentItem.Block.Arg3; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg3 = (byte)value;
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.DepressureTime);
                OnPropertyChanged(() => this.ActualDepressureTime);
            }
        }
        public string ActualDepressureTime
        {
            get
            {
                return GetActualDepressureTime(this.currentItem);
            }
        }

        /// <summary>
        /// GetParam1 to GetParam3 give the pressure goal, pressure time and depressure time text
        /// for any item; GetParam4 and GetParamTitle4 return empty strings.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return GetActualPressureGoal(item);
        }

        public static string GetParam2(BlockItem item)
        {
            return GetActualPressureTime(item);
        }

        public static string GetParam3(BlockItem item)
        {
            return GetActualDepressureTime(item);
        }

        public static string GetParam4(BlockItem item)
        {
            return string.Empty;
        }

        public static string GetParamTitle1()
        {
            return Properties.Resources.PressureGoal;
        }

        public static string GetParamTitle2()
        {
            return Properties.Resources.PressureTimes;
        }

        public static string GetParamTitle3()
        {
            return Properties.Resources.DepressureTimes;
        }

        public static string GetParamTitle4()
        {
            return string.Empty;
        }

        /// <summary>
        /// Null until UpdateBlockItem runs; every instance property dereferences it, so reading one
        /// earlier throws NullReferenceException.
        /// </summary>
        private BlockItem currentItem;
        /// <summary>
        /// Switches the page to another item and raises notices for all properties, so bound views
        /// reread every value.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            RaiseAllPropertyChanged();
        }
        /// <summary>
        /// The setters raise notices only for their own properties, while this method raises them
        /// for every property.
        /// </summary>
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }
        private static string GetActualPressureGoal(BlockItem item)
        {
            // Parameter (3, 39) supplies the divisor, and 0 is replaced by ADUnit. Example: Arg7 =
            // 13944 with a divisor of 27888 gives 13944 * 27888 / 27888 = 13944 in integer math,
            // then 139440 / 27888 = 5.0, shown as "5" plus the volt unit.
            int adUnit = Convert.ToInt32(BlockEditorManager.Instance.Params.GetValue(3, 39));
            adUnit = (adUnit == 0) ? ADUnit : adUnit;

            int PressureGoalValue = (int)item.Block.Arg7 * ADUnit / adUnit;
            // Rounds to four places, and the "#,0.##" format then shows at most two decimals, with
            // group separators.
            return Math.Round((PressureGoalValue * 10.0) / ADUnit, 4, MidpointRounding.AwayFromZero).ToString("#,0.##") + " " + Properties.Resources.VoltUnit;
        }

        private static string GetActualPressureTime(BlockItem item)
        {
            int pageAddress = 60;
            // Arg2 selects one of the entries that start at parameter 16 of page 60; Arg2 = 2
            // reads parameter 18.
            int parameterAddress = item.Block.Arg2 + 16;

            int timebaseValue = Convert.ToInt32(BlockEditorManager.Instance.Params.GetParameterValue(pageAddress, parameterAddress));
            int timebaseUint = Convert.ToInt32(BlockEditorManager.Instance.Params.GetParameterValue(60, 58));
            double unit = 1;
            // Codes 1, 5, 10, 100 and 1000 map to 0.1, 0.5, 1, 10 and 100, and any other code
            // falls back to 1. Example: a stored value of 25 with code 100 gives 250.
            switch(timebaseUint)
            {
                case 1: unit = 0.1; break;
                case 5: unit = 0.5; break;
                case 10: unit = 1; break;
                case 100: unit = 10; break;
                case 1000: unit = 100; break;
                default: unit = 1; break;
            }
            // "#,0.#" keeps at most one decimal, which is enough for the 0.1 and 0.5 steps.
            return (timebaseValue * unit).ToString("#,0.#") + " " + Properties.Resources.MillisecondVoltUnit;
        }

        private static string GetActualDepressureTime(BlockItem item)
        {
            int pageAddress = 60;
            // Same lookup as GetActualPressureTime, except that the entries start at parameter 32
            // and the unit code comes from parameter 59; Arg3 = 2 reads parameter 34.
            int parameterAddress = item.Block.Arg3 + 32;

            int timebaseValue = Convert.ToInt32(BlockEditorManager.Instance.Params.GetParameterValue(pageAddress, parameterAddress));
            int timebaseUint = Convert.ToInt32(BlockEditorManager.Instance.Params.GetParameterValue(60, 59));
            double unit = 1;
            switch (timebaseUint)
            {
                case 1: unit = 0.1; break;
                case 5: unit = 0.5; break;
                case 10: unit = 1; break;
                case 100: unit = 10; break;
                case 1000: unit = 100; break;
                default: unit = 1; break;
            }
            return (timebaseValue * unit).ToString("#,0.#") + " " + Properties.Resources.MillisecondVoltUnit;
        }
    }
}

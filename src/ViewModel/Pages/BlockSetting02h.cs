/*
 * Backs the editing page for a block that moves to a target position. It reads and writes the
 * fields of the selected BlockItem's Block: Arg1 holds the speed preset, Arg2 and Arg3 the
 * acceleration and deceleration presets, Arg5_H and Arg5_L the stop flag and run type, and Arg7
 * the position. The speed and time values it shows are not stored on the block. They are computed
 * from assort 60 of the parameter table, so they change when either the block or the parameters
 * change. UpdateBlockItem must run before any instance property is read. The static GetParam and
 * GetParamTitle methods give the same figures for any item, without using this instance's state.
 */
using BlockEditor2.Attributes;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    /// <summary>
    /// ブロック設定画面(指定位置)のViewModelです。
    /// </summary>
    public class BlockSetting02h : PageVMBase
    {
        /// <summary>
        /// Item being edited. It is set only by UpdateBlockItem and is null until then, and every
        /// instance getter and setter dereferences it without a check.
        /// </summary>
        private BlockItem currentItem;

        /// <summary>
        /// 実行方法のリスト
        /// </summary>
        public List<RunTypes> RunTypeItems
        {
            // Builds a new list of every RunTypes member on each read, in declaration order, as
            // the choices for the run type selector.
            get { return Enum.GetValues(typeof(RunTypes)).Cast<RunTypes>().ToList<RunTypes>(); }
        }
        /// <summary>
        /// この動作のみ単独で動作させるかどうか
        /// </summary>
        public bool StopThisBlock
        {

            // Arg5_H holds the flag inverted: 0 reads as true and any other value reads as false.
            // The setter only ever writes 0 or 1.
            get { if (this.currentItem.Block.Arg5_H == 0) { return true; } else { return false; } }
            set
            {
                // Each setter passes the item to UndoManager before writing the field, so that
                // call sees the values from before the edit. The item's ParameterChanged is called
                // after the write.
                UndoManager.Instance.Do(currentItem);
                if (value) { this.currentItem.Block.Arg5_H = 0; }
                else { this.currentItem.Block.Arg5_H = 1; }
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => StopThisBlock);
            }
        }
        /// <summary>
        /// 実行方法
        /// </summary>
        public RunTypes RunType
        {

            // Arg5_L is cast straight to RunTypes with no range check, so a stored byte with no
            // matching member comes back as that bare number.
            get { return (RunTypes)this.currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg5_L = (byte)value;
                this.OnPropertyChanged(() => RunType);
                this.currentItem.ParameterChanged();
            }
        }
        /// <summary>
        /// 目標位置
        /// </summary>
        public int Position
        {

            get { return (int)this.currentItem.Block.Arg7; }
            set
            {
                // Setting the position it already has returns here, so re-entering the same value
                // makes no undo call and raises no notifications.
                if ((int)this.currentItem.Block.Arg7 == value) { return; }
                UndoManager.Instance.Do(currentItem);
                // Arg7 is a uint, and the int and uint casts keep the bit pattern. For example,
                // writing -5 stores 4294967291, and reading it back gives -5 again.
                this.currentItem.Block.Arg7 = (uint)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => Position);

            }
        }

        /// <summary>
        /// 目標速度のリスト
        /// </summary>
        public List<Speeds> SpeedItems
        {
            get { return Enum.GetValues(typeof(Speeds)).Cast<Speeds>().ToList<Speeds>(); }
        }
        /// <summary>
        /// 目標速度
        /// </summary>
        public Speeds Speed
        {

            // Arg1 is the speed preset, and GetActualSpeed also uses it as the parameter number it
            // reads.
            get { return (Speeds)this.currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg1 = (byte)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => Speed);
                // ActualSpeed and both time strings depend on Arg1 through GetActualSpeed, so all
                // six derived properties are announced here, not only Speed.
                this.OnPropertyChanged(() => ActualSpeed);
                this.OnPropertyChanged(() => ActualAccelerationTime);
                this.OnPropertyChanged(() => ActualDecelerationTime);
                this.OnPropertyChanged(() => ActualSpeedError);
                this.OnPropertyChanged(() => ActualAccelerationTimeError);
                this.OnPropertyChanged(() => ActualDecelerationTimeError);
            }
        }
        /// <summary>
        /// 実際の速度
        /// </summary>
        public string ActualSpeed
        {
            // "#,0.#" gives at most one decimal and group separators, so 1234.5 shows as 1,234.5
            // and 123.0 as 123. The velocity unit follows in brackets.
            get { return GetActualSpeed(currentItem).ToString("#,0.#") + " [" + BlockEditorManager.Instance.VelocityUnit + "]"; }
        }
        /// <summary>
        /// Empty unless the computed speed is exactly zero, in which case it holds the zero-setting
        /// message.
        /// </summary>
        public string ActualSpeedError
        {
            get { return GetActualSpeedWarningString(currentItem); }
        }

        /// <summary>
        /// 加速時間のリスト
        /// </summary>
        public List<AccelerationTimes> AccelerationTimeItems
        {
            get { return Enum.GetValues(typeof(AccelerationTimes)).Cast<AccelerationTimes>().ToList<AccelerationTimes>(); }
        }
        /// <summary>
        /// 加速時間
        /// </summary>
        public AccelerationTimes AccelerationTime
        {

            // Arg2 selects the acceleration preset, which is read as parameter Arg2 + 16.
            get { return (AccelerationTimes)this.currentItem.Block.Arg2; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg2 = (byte)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => AccelerationTime);
                // Only the acceleration values are announced again, because the speed does not
                // depend on Arg2.
                this.OnPropertyChanged(() => ActualAccelerationTime);
                this.OnPropertyChanged(() => ActualAccelerationTimeError);
            }
        }
        /// <summary>
        /// 実際の加速時間
        /// </summary>
        public string ActualAccelerationTime
        {
            // Shows the time with the speed range it covers, in the form "<time> <ms unit> (0 to
            // <speed> <velocity unit>)".
            get { return GetActualAccelerationTime(currentItem).ToString("#,0.#") + " " + Properties.Resources.MillisecondUnit + " (0 to " + GetActualSpeed(currentItem).ToString("#,0.#") + " " + BlockEditorManager.Instance.VelocityUnit + ")"; }
        }
        public string ActualAccelerationTimeError
        {
            get { return GetActualAccelerationTimeWarningString(currentItem); }
        }

        /// <summary>
        /// 減速時間のリスト
        /// </summary>
        public List<DecelerationTimes> DecelerationTimeItems
        {
            get { return Enum.GetValues(typeof(DecelerationTimes)).Cast<DecelerationTimes>().ToList<DecelerationTimes>(); }
        }
        /// <summary>
        /// 減速時間
        /// </summary>
        public DecelerationTimes DecelerationTime
        {

            // Arg3 selects the deceleration preset, which is read as parameter Arg3 + 32.
            get { return (DecelerationTimes)this.currentItem.Block.Arg3; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg3 = (byte)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => DecelerationTime);
                this.OnPropertyChanged(() => ActualDecelerationTime);
                this.OnPropertyChanged(() => ActualDecelerationTimeError);
            }
        }
        /// <summary>
        /// 実際の減速時間
        /// </summary>
        public string ActualDecelerationTime
        {
            // Same layout as ActualAccelerationTime, but the range reads from the speed down to 0.
            get { return GetActualDecelerationTime(currentItem).ToString("#,0.#") + " " + Properties.Resources.MillisecondUnit + " (" + GetActualSpeed(currentItem).ToString("#,0.#") + " to 0 " + BlockEditorManager.Instance.VelocityUnit + ")"; }
        }
        public string ActualDecelerationTimeError
        {
            get { return GetActualDecelerationTimeWarningString(currentItem); }
        }

        /// <summary>
        /// 警告があるか調べる
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool GetWarning(BlockItem item)
        {
            // True when any of the three computed values (speed, acceleration time or deceleration
            // time) is exactly zero, since each warning string is non-empty only in that case.
            if (GetActualSpeedWarningString(item) != string.Empty || GetActualAccelerationTimeWarningString(item) != string.Empty || GetActualDecelerationTimeWarningString(item) != string.Empty)
            { return true; }
            else { return false; }
        }
        /// <summary>
        /// 1つ目のパラメータを取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetParam1(BlockItem item)
        {
            // The static helpers take the item as an argument, so a block can be summarised
            // without this instance. GetParamN is shown under GetParamTitleN. Arg7 is shown as a
            // signed integer with group separators and no decimals.
            return ((int)item.Block.Arg7).ToString("#,0") + " [" + Properties.Resources.CommandUnit + "]";
        }
        /// <summary>
        /// 2つ目のパラメータを取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetParam2(BlockItem item)
        {
            return GetActualSpeed(item).ToString("#,0.#") + " [" + BlockEditorManager.Instance.VelocityUnit + "]";
        }
        /// <summary>
        /// 3つ目のパラメータを取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetParam3(BlockItem item)
        {
            // Unlike the speed, the times are shown with the unit outside brackets.
            return GetActualAccelerationTime(item).ToString("#,0.#") + " " + Properties.Resources.MillisecondUnit;
        }
        /// <summary>
        /// 4つ目のパラメータを取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetParam4(BlockItem item)
        {
            return GetActualDecelerationTime(item).ToString("#,0.#") + " " + Properties.Resources.MillisecondUnit;
        }

        /// <summary>
        /// 1つ目のパラメータのタイトルを取得
        /// </summary>
        public static string GetParamTitle1()
        {
            return Properties.Resources.TargetPosition;
        }
        /// <summary>
        /// 2つ目のパラメータのタイトルを取得
        /// </summary>
        /// <returns></returns>
        public static string GetParamTitle2()
        {
            return Properties.Resources.TargetSpeed;
        }
        /// <summary>
        /// 3つ目のパラメータのタイトルを取得
        /// </summary>
        /// <returns></returns>
        public static string GetParamTitle3()
        {
            return Properties.Resources.AccelerationTime;
        }
        /// <summary>
        /// 4つ目のパラメータのタイトルを取得
        /// </summary>
        /// <returns></returns>
        public static string GetParamTitle4()
        {
            return Properties.Resources.DecelerationTime;
        }

        /// <summary>
        /// Switches the page to another item and announces every property, because every getter
        /// reads currentItem.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            this.RaiseAllPropertyChanged();
        }


        public override void ParameterChanged()
        {
            // The derived values also depend on the parameter table, so a parameter change
            // elsewhere refreshes everything, not only the block fields.
            this.RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Arg1 is used directly as the parameter number on assort 60. Scale code 1 on
        /// parameter 64 divides by ten, so a base of 1234 gives 123.4.
        /// </summary>
        private static double GetActualSpeed(BlockItem item)
        {
            int assort = 60;
            int parameter = item.Block.Arg1;
            int targetSpeedBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, parameter);
            int velocityScale = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, 64);
            double velocityScaleTime;
            // Codes other than 1, including 0 and any unknown value, leave the base unscaled, so a
            // base of 1234 stays 1234.
            switch (velocityScale)
            {
                case 1:
                    velocityScaleTime = 0.1;
                    break;

                case 0:
                default:
                    velocityScaleTime = 1;
                    break;
            }
            return targetSpeedBase * velocityScaleTime;
        }
        private static string GetActualSpeedWarningString(BlockItem item)
        {
            // Exact comparison with zero. A speed of 0.1 raises no warning.
            if (GetActualSpeed(item).Equals(0))
            { return Properties.Resources.MsgErrorZeroSetting; }
            else { return string.Empty; }
        }

        private static double GetActualAccelerationTime(BlockItem item)
        {
            int assort = 60;
            // Acceleration presets start at parameter number 16, so preset 0 reads parameter 16
            // and preset 3 reads parameter 19.
            int parameter = item.Block.Arg2 + 16;
            int AccelerationTimeBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, parameter);
            // The speed is truncated to an int here. A speed of 0.5 shows without a warning, but
            // it becomes 0 here and gives a zero time, which does warn.
            int targetSpeed = (int)GetActualSpeed(item);
            // Parameter 56 holds the time-scale code, and the switch below turns it into a factor.
            int accelerationTimeScale = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, 56);
            int accelerationTimeModuleFactor = 3000;
            double timeScale;
            // Each recognised code maps to a tenth of itself: 1 to 0.1, 5 to 0.5, 10 to 1, 100 to
            // 10 and 1000 to 100. Code 0 and any other code give 1, the same factor as 10.
            switch (accelerationTimeScale)
            {
                case 1:
                    timeScale = 0.1;
                    break;

                case 5:
                    timeScale = 0.5;
                    break;

                case 10:
                    timeScale = 1;
                    break;

                case 100:
                    timeScale = 10;
                    break;

                case 1000:
                    timeScale = 100;
                    break;

                case 0:
                default:
                    timeScale = 1;
                    break;
            }

            // Worked example: a base of 300, a speed of 1500 and scale code 10 give 300 × 1500 × 1
            // / 3000 = 150.
            return (AccelerationTimeBase * targetSpeed) * timeScale / accelerationTimeModuleFactor;
        }
        private static string GetActualAccelerationTimeWarningString(BlockItem item)
        {
            if (GetActualAccelerationTime(item).Equals(0))
            { return Properties.Resources.MsgErrorZeroSetting; }
            else { return string.Empty; }
        }

        private static double GetActualDecelerationTime(BlockItem item)
        {
            int assort = 60;
            // Deceleration presets start at parameter number 32, so preset 2 reads parameter 34.
            int parameter = item.Block.Arg3 + 32;
            int DecelerationTimeBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, parameter);
            int targetSpeed = (int)GetActualSpeed(item);
            // The deceleration scale code comes from parameter 57 rather than 56. Apart from that,
            // the calculation matches GetActualAccelerationTime step for step.
            int decelerationTimeScale = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, 57);
            int decelerationTimeModuleFactor = 3000;
            double timeScale;
            switch (decelerationTimeScale)
            {
                case 1:
                    timeScale = 0.1;
                    break;

                case 5:
                    timeScale = 0.5;
                    break;

                case 10:
                    timeScale = 1;
                    break;

                case 100:
                    timeScale = 10;
                    break;

                case 1000:
                    timeScale = 100;
                    break;

                case 0:
                default:
                    timeScale = 1;
                    break;
            }

            // Worked example: a base of 200, a truncated speed of 123 and scale code 100 give 200
            // × 123 × 10 / 3000 = 82.
            return (DecelerationTimeBase * targetSpeed) * timeScale / decelerationTimeModuleFactor;
        }
        private static string GetActualDecelerationTimeWarningString(BlockItem item)
        {
            if (GetActualDecelerationTime(item).Equals(0))
            { return Properties.Resources.MsgErrorZeroSetting; }
            else { return string.Empty; }
        }
    }
}

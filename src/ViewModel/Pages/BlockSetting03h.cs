/*
 * Backs the editing page for a block that runs in a chosen direction instead of to a position. The
 * block's Arg4 holds the direction, and only Async is offered as the run type. Speed, acceleration
 * and deceleration are handled as on the position page: the presets in Arg1, Arg2 and Arg3 are
 * turned into displayed values through assort 60 of the parameter table. UpdateBlockItem has to be
 * called before any instance property is used. The static GetParam and GetParamTitle methods
 * summarise any item without this instance.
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
    /// ブロック設定画面のViewModelです。
    /// </summary>
    public class BlockSetting03h : PageVMBase
    {
        /// <summary>
        /// Set by UpdateBlockItem. It is null until then, and no getter or setter checks for null.
        /// </summary>
        private BlockItem currentItem;

        /// <summary>
        /// この動作のみ単独で動作させるかどうか
        /// </summary>
        public bool StopThisBlock
        {

            // 0 in Arg5_H means true. The setter writes only 0 or 1, so any other stored value
            // also reads as false.
            get { if (this.currentItem.Block.Arg5_H == 0) { return true; } else { return false; } }
            set
            {
                // The undo call comes before the field is written, so it receives the item with
                // the old value.
                UndoManager.Instance.Do(currentItem);
                if (value) { this.currentItem.Block.Arg5_H = 0; }
                else { this.currentItem.Block.Arg5_H = 1; }
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => StopThisBlock);
            }
        }

        /// <summary>
        /// 実行方法のリスト
        /// </summary>
        public List<RunTypes> RunTypeItems
        {
            // Offers Async as the only choice. The RunType getter still returns whatever Arg5_L
            // holds, which may be a value that is not in this list.
            get { return new List<RunTypes> { RunTypes.Async }; }
        }
        /// <summary>
        /// 実行方法
        /// </summary>
        public RunTypes RunType
        {

            get { return (RunTypes)this.currentItem.Block.Arg5_L; }
            set
            {
                // Here notification is raised before the item's ParameterChanged, the opposite
                // order to the other setters.
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg5_L = (byte)value;
                this.OnPropertyChanged(() => RunType);
                this.currentItem.ParameterChanged();
            }
        }

        /// <summary>
        /// 方向のリスト
        /// </summary>
        public List<Directions> DirectionItems
        {
            // A new list on every read, holding all Directions members in declaration order.
            get { return Enum.GetValues(typeof(Directions)).Cast<Directions>().ToList<Directions>(); }
        }
        /// <summary>
        /// 方向
        /// </summary>
        public Directions Direction
        {

            // Arg4 is cast to Directions without a range check, so an unmatched byte comes back as
            // a bare number.
            get { return (Directions)this.currentItem.Block.Arg4; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg4 = (byte)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => Direction);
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

            // Arg1 doubles as the parameter number that GetActualSpeed reads.
            get { return (Speeds)this.currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg1 = (byte)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => Speed);
                // Every derived speed and time string depends on Arg1, so all six are announced,
                // together with their warning strings.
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
            // At most one decimal with group separators: 1500.0 shows as 1,500, followed by the
            // bracketed velocity unit.
            get { return GetActualSpeed(currentItem).ToString("#,0.#") + " [" + BlockEditorManager.Instance.VelocityUnit + "]"; }
        }
        /// <summary>
        /// Empty when the speed is non-zero, otherwise the zero-setting message.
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

            // Arg2 is the acceleration preset index and feeds parameter Arg2 + 16.
            get { return (AccelerationTimes)this.currentItem.Block.Arg2; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                this.currentItem.Block.Arg2 = (byte)value;
                this.currentItem.ParameterChanged();
                this.OnPropertyChanged(() => AccelerationTime);
                // The speed does not read Arg2, so only the acceleration value and its warning are
                // refreshed.
                this.OnPropertyChanged(() => ActualAccelerationTime);
                this.OnPropertyChanged(() => ActualAccelerationTimeError);
            }
        }
        /// <summary>
        /// 実際の加速時間
        /// </summary>
        public string ActualAccelerationTime
        {
            // Format is "<time> <ms unit> (0 to <speed> <velocity unit>)". The speed inside the
            // brackets is the untruncated value.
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

            // Arg3 is the deceleration preset index and feeds parameter Arg3 + 32.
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
            // Same pattern as the acceleration string, but the range runs from the speed down to
            // 0.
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
            // True if any computed value is exactly zero. A zero speed alone makes all three
            // strings non-empty, because both times are multiplied by the speed.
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
            // Shows the direction through EnumDisplayNameAttribute.GetLabel rather than as a
            // number. It is listed under the Direction title returned by GetParamTitle1.
            return EnumDisplayNameAttribute.GetLabel((Directions)item.Block.Arg4);
        }
        /// <summary>
        /// 2つ目のパラメータを取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetParam2(BlockItem item)
        {
            // The speed is formatted exactly as ActualSpeed, so the summary and the page agree.
            return GetActualSpeed(item).ToString("#,0.#") + " [" + BlockEditorManager.Instance.VelocityUnit + "]";
        }
        /// <summary>
        /// 3つ目のパラメータを取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetParam3(BlockItem item)
        {
            // No brackets around the millisecond unit here, unlike the speed.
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
            return Properties.Resources.Direction;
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
        /// Replaces the edited item and announces every property, because all getters read
        /// currentItem.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            this.RaiseAllPropertyChanged();
        }


        public override void ParameterChanged()
        {
            // Called when parameters change elsewhere. The displayed figures depend on the
            // parameter table, so everything is announced again.
            this.RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Turns the speed preset held in Arg1 into a displayed speed. Arg1 is used directly as the
        /// parameter number on assort 60.
        /// </summary>
        private static double GetActualSpeed(BlockItem item)
        {
            int assort = 60;
            int parameter = item.Block.Arg1;
            int targetSpeedBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, parameter);
            // Parameter 64 holds the speed scale code. Code 1 multiplies by 0.1, and 0 or any
            // other code leaves the value unchanged. For example, a base of 1234 gives 123.4 with
            // code 1 and 1234 otherwise.
            int velocityScale = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, 64);
            double velocityScaleTime;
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
            // Exact equality with zero. Any non-zero speed, however small, gives no warning.
            if (GetActualSpeed(item).Equals(0))
            { return Properties.Resources.MsgErrorZeroSetting; }
            else { return string.Empty; }
        }

        private static double GetActualAccelerationTime(BlockItem item)
        {
            int assort = 60;
            // Acceleration presets are read from parameter numbers 16 and up on assort 60, so
            // preset index n reads parameter n + 16.
            int parameter = item.Block.Arg2 + 16;
            int AccelerationTimeBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, parameter);
            // The cast truncates the speed, so 99.9 is used as 99 and anything below 1 gives a
            // zero time.
            int targetSpeed = (int)GetActualSpeed(item);
            // Parameter 64 of assort 60 sets the speed scale, while parameters 56 and 57 set
            // the acceleration and deceleration time scales.
            int accelerationTimeScale = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, 56);
            int accelerationTimeModuleFactor = 3000;
            double timeScale;
            // The factor is a tenth of the code for 1, 5, 10, 100 and 1000. Code 0 and any other
            // code give 1, the same factor as 10.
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

            // Worked example: a base of 300, a truncated speed of 1500 and code 5 give 300 × 1500
            // × 0.5 / 3000 = 75.
            return (AccelerationTimeBase * targetSpeed) * timeScale / accelerationTimeModuleFactor;
        }
        private static string GetActualAccelerationTimeWarningString(BlockItem item)
        {
            // Warns only when the computed time is exactly zero, which also happens whenever the
            // truncated speed is 0.
            if (GetActualAccelerationTime(item).Equals(0))
            { return Properties.Resources.MsgErrorZeroSetting; }
            else { return string.Empty; }
        }

        private static double GetActualDecelerationTime(BlockItem item)
        {
            int assort = 60;
            // Deceleration presets start at parameter number 32, so preset 0 reads parameter 32
            // and preset 4 reads parameter 36.
            int parameter = item.Block.Arg3 + 32;
            int DecelerationTimeBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, parameter);
            int targetSpeed = (int)GetActualSpeed(item);
            // The deceleration scale comes from parameter 57, not 56. The rest of the calculation
            // matches GetActualAccelerationTime.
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

            // Worked example: a base of 600, a truncated speed of 1000 and code 1 give 600 × 1000
            // × 0.1 / 3000 = 20.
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

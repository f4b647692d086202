/*
 * Edits a block that runs at a chosen speed in a chosen direction: Arg1 picks a speed entry, Arg4
 * the direction, Arg5_L the run type and Arg5_H the stop flag. The speed shown is not the enum
 * itself but a value looked up in the parameter set with Arg1 as the index, scaled by a resolution
 * setting and followed by the velocity unit. ActualSpeed, ActualSpeedError and GetParam1 all go
 * through GetActualSpeed, so a change to Speed or to those parameters alters all three.
 */
using BlockEditor2.Attributes;
using BlockEditor2.Controls.BlockPageView;
using BlockEditor2.Enums;
using BlockEditor2.Model;
using BlockEditor2.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    public class BlockSetting06h : PageVMBase
    {
        #region 傳入設定

        /// <summary>
        /// Set by UpdateBlockItem; every property depends on it.
        /// </summary>
        private BlockItem currentItem;
        #endregion
        public bool StopThisBlock
        {
            get
            {
                // Only zero reads as stop; the setter writes 0 for true and 1 for false.
                if (currentItem.Block.Arg5_H == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                // Undo is taken before the write so the old stop flag can be restored.
                UndoManager.Instance.Do(currentItem);
                if (value == true)
                    currentItem.Block.Arg5_H = 0;
                else
                    currentItem.Block.Arg5_H = 1;

                currentItem.ParameterChanged();
                OnPropertyChanged(() => StopThisBlock);
            }
        }
        /// <summary>
        /// Unlike some blocks, both run types are offered here.
        /// </summary>
        public List<RunTypes> RunTypeItems => Enum.GetValues(typeof(RunTypes)).Cast<RunTypes>().ToList();
        public RunTypes RunType
        {
            get { return (RunTypes)currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg5_L = (byte)value;
                // RunTypeInformation depends on Arg5_L, so it is raised along with RunType.
                OnPropertyChanged(() => RunTypeInformation);
                OnPropertyChanged(() => RunType);
                currentItem.ParameterChanged();
            }
        }
        public string RunTypeInformation
        {
            get
            {
                switch (RunType)
                {
                    case RunTypes.Async:
                        // Async has no information text; only Sync shows a message.
                        return string.Empty;
                    case RunTypes.Sync:
                        return Resources.RunTypesSyncInformation06hMsg;
                    default:
                        return string.Empty;
                }
            }
        }
        public List<Directions> DirectionItems => Enum.GetValues(typeof(Directions)).Cast<Directions>().ToList();
        public Directions Direction
        {
            get { return (Directions)currentItem.Block.Arg4; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg4 = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => Direction);
            }
        }
        public string DirectionInformation
        {
            get
            {
                return Resources.DirectionInformationMsg;
            }
        }
        public List<Speeds> SpeedItems => Enum.GetValues(typeof(Speeds)).Cast<Speeds>().ToList();
        public Speeds Speed
        {
            get { return (Speeds)currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1 = (byte)value;
                currentItem.ParameterChanged();
                OnPropertyChanged(() => Speed);
                // ActualSpeed and its warning both read Arg1 through GetActualSpeed, so they must
                // be raised with Speed or they keep the old values.
                OnPropertyChanged(() => ActualSpeed);
                OnPropertyChanged(() => ActualSpeedError);
            }
        }
        public string ActualSpeed
        {
            get
            {
                // Formatted with "#,0.#": 1234.5 shows as "1,234.5" and 150.0 as "150", followed
                // by the unit in brackets.
                return GetActualSpeed(currentItem).ToString("#,0.#") + " [" + BlockEditorManager.Instance.VelocityUnit  + "]";
            }
        }
        public string ActualSpeedError
        {
            get
            {
                return GetActualSpeedWarningString(currentItem);
            }
        }

        public static string GetParam1(BlockItem item)
        {
            return GetActualSpeed(item).ToString("#,0.#") + " [" + BlockEditorManager.Instance.VelocityUnit + "]";
        }
        public static string GetParam2(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((Directions)item.Block.Arg4);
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
            return Resources.TargetSpeed;
        }
        public static string GetParamTitle2()
        {
            return Resources.Direction;
        }
        public static string GetParamTitle3()
        {
            return  string.Empty;
        }
        public static string GetParamTitle4()
        {
            return  string.Empty;
        }
        public void UpdateBlockItem(BlockItem selected)
        {
            currentItem = selected;
            RaiseAllPropertyChanged();
        }

        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }

        /// <summary>
        /// Reads two entries from parameter group 60: the one indexed by Arg1 as the base speed and
        /// entry 64 as the resolution.
        /// </summary>
        private static double GetActualSpeed(BlockItem item)
        {
            int assort = 60;
            int index = item.Block.Arg1;
            var speedBase = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, index);
            var resolution = (int)BlockEditorManager.Instance.Params.GetParameterValue(assort, 64);

            double resolutionScale=1 ;
            // Only a resolution of 1 scales by 0.1; any other value keeps the base as is.
            switch (resolution)
            {
                case 1: //解析度0.1
                    resolutionScale = 0.1; break;
                default:
                    resolutionScale = 1; break;
            }
            // With base 1500 and resolution 1 this gives 150.0; with resolution 0 it stays 1500.
            return   speedBase * resolutionScale;
        }
        private static string GetActualSpeedWarningString(BlockItem item)
        {
            // Only an actual speed of exactly zero gives the error message; any other value gives
            // empty text.
            if (!GetActualSpeed(item).Equals(0))
                return string.Empty;
            return Resources.MsgErrorZeroSetting;
        }
    }
}

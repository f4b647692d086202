/*
 * Edits the settings of one block whose six monitor settings sit in the high and low bytes of Arg1
 * to Arg3, with a stop flag and a run type in Arg5. Each setter calls UndoManager.Instance.Do with
 * the item, writes the byte, calls the item's ParameterChanged and raises its own change notice.
 * The static GetParam and GetParamTitle methods read the same bytes as text from any BlockItem,
 * with no instance needed. UpdateBlockItem must run before any binding reads a property, because
 * currentItem starts out null.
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
    public class BlockSetting74h : PageVMBase
    {
        /// <summary>
        /// Null until UpdateBlockItem runs, and every instance property dereferences it.
        /// </summary>
        private BlockItem currentItem;

        public bool StopThisBlock
        {
            get
            {
                // Only 0 reads as stopped and any other byte reads as not stopped, while the
                // setter writes only 0 or 1.
                if (currentItem.Block.Arg5_H == 0)
                {
                    return true;
                }
                else return false;
            }
            set
            {
                // UndoManager.Instance.Do receives the item before the byte changes, and every
                // setter in this class keeps that order.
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
        /// Only Async is offered, but the getter casts whatever byte Arg5_L holds, so a stored
        /// value outside this list still reads back as it is.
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
        /// Lists every MonitorSettings member and builds a new list on each read.
        /// </summary>
        public List<MonitorSettings> MonitorSettingItems => Enum.GetValues(typeof(MonitorSettings)).Cast<MonitorSettings>().ToList();
        /// <summary>
        /// B_Ctrl1 to B_Ctrl6 map in turn to Arg1_H, Arg1_L, Arg2_H, Arg2_L, Arg3_H and Arg3_L.
        /// GetParam1 to GetParam6 read the same bytes in the same order, so the two sets must
        /// change together.
        /// </summary>
        public MonitorSettings B_Ctrl1
        {
            get
            {
                return (MonitorSettings)currentItem.Block.Arg1_H;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1_H = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => B_Ctrl1);
            }
        }
        public MonitorSettings B_Ctrl2
        {
            get
            {
                return (MonitorSettings)currentItem.Block.Arg1_L;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg1_L = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => B_Ctrl2);
            }
        }
        public MonitorSettings B_Ctrl3
        {
            get
            {
                return (MonitorSettings)currentItem.Block.Arg2_H;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg2_H = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => B_Ctrl3);
            }
        }
        public MonitorSettings B_Ctrl4
        {
            get
            {
                return (MonitorSettings)currentItem.Block.Arg2_L;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg2_L = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => B_Ctrl4);
            }
        }
        public MonitorSettings B_Ctrl5
        {
            get
            {
                return (MonitorSettings)currentItem.Block.Arg3_H;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg3_H = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => B_Ctrl5);
            }
        }
        public MonitorSettings B_Ctrl6
        {
            get
            {
                return (MonitorSettings)currentItem.Block.Arg3_L;
            }
            set
            {
                UndoManager.Instance.Do(currentItem);
                currentItem.Block.Arg3_L = (byte)value;
                currentItem.ParameterChanged();

                OnPropertyChanged(() => B_Ctrl6);
            }
        }

        /// <summary>
        /// Maps the four named settings to resource text. Any other value, including a byte that
        /// names no MonitorSettings member, gives the empty string.
        /// </summary>
        public static string GetMonitorSettingsParam(MonitorSettings setting)
        {
            switch (setting)
            {
                case MonitorSettings.HOLD:
                    return Resources.MonitorStateHOLD;
                case MonitorSettings.START:
                    return Resources.MonitorStateSTART;
                case MonitorSettings.STOP_HOLD:
                    return Resources.MonitorStateSTOP_HOLD;
                case MonitorSettings.STOP_OFF:
                    return Resources.MonitorStateSTOP_OFF;
                default :
                    return string.Empty;
            }
        }

        /// <summary>
        /// These static readers let a list render any block's settings without this view model or
        /// its currentItem.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return GetMonitorSettingsParam((MonitorSettings)item.Block.Arg1_H);
        }
        public static string GetParam2(BlockItem item)
        {
            return GetMonitorSettingsParam((MonitorSettings)item.Block.Arg1_L);
        }
        public static string GetParam3(BlockItem item)
        {
            return GetMonitorSettingsParam((MonitorSettings)item.Block.Arg2_H);
        }
        public static string GetParam4(BlockItem item)
        {
            return GetMonitorSettingsParam((MonitorSettings)item.Block.Arg2_L);
        }
        public static string GetParam5(BlockItem item)
        {
            return GetMonitorSettingsParam((MonitorSettings)item.Block.Arg3_H);
        }
        public static string GetParam6(BlockItem item)
        {
            return GetMonitorSettingsParam((MonitorSettings)item.Block.Arg3_L);
        }
        /// <summary>
        /// The titles come from resource strings, numbered to match GetParam1 to GetParam6.
        /// </summary>
        public static string GetParamTitle1()
        {
            return Resources.B_Ctrl1;
        }
        public static string GetParamTitle2()
        {
            return Resources.B_Ctrl2;
        }
        public static string GetParamTitle3()
        {
            return Resources.B_Ctrl3;
        }
        public static string GetParamTitle4()
        {
            return Resources.B_Ctrl4;
        }
        public static string GetParamTitle5()
        {
            return Resources.B_Ctrl5;
        }
        public static string GetParamTitle6()
        {
            return Resources.B_Ctrl6;
        }

        /// <summary>
        /// Swaps the edited item, then raises change for every property so that bindings re-read
        /// from the new block.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            RaiseAllPropertyChanged();
        }
        /// <summary>
        /// Re-reads every property rather than only the one whose byte changed.
        /// </summary>
        public override void ParameterChanged()
        {
            RaiseAllPropertyChanged();
        }
    }
}

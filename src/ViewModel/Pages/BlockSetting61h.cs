/*
 * Binds one block item's stop flag, run type and analog input to the view, and gives its summary
 * text. UpdateBlockItem must set the item before any property is read. Each setter passes the item
 * to UndoManager.Instance.Do, writes one field of item.Block, and then calls the item's
 * ParameterChanged before raising its own change notice.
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
    public class BlockSetting61h : PageVMBase
    {

        /// <summary>
        /// True only when Arg5_H is 0; the setter writes 0 for true and 1 for false.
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
        /// Every RunTypes value is offered, so Arg5_L can take any of them.
        /// </summary>
        public List<RunTypes> RunTypeItems { get => Enum.GetValues(typeof(RunTypes)).Cast<RunTypes>().ToList(); }

        public RunTypes RunType
        {
            get { return (RunTypes)this.currentItem.Block.Arg5_L; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg5_L = (byte)value;
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.RunType);
            }
        }

        public List<AnalogInputs> AnalogInputItems
        {
            // Only AI1 is offered, yet the getter still casts any Arg1 byte to AnalogInputs.
            get => new List<AnalogInputs> { AnalogInputs.AI1 };
        }
        public AnalogInputs AnalogInput
        {
            get { return (AnalogInputs)this.currentItem.Block.Arg1; }
            set
            {
                UndoManager.Instance.Do(this.currentItem);
                this.currentItem.Block.Arg1 = (byte)value;
                this.currentItem.ParameterChanged();

                OnPropertyChanged(() => this.AnalogInput);
            }
        }

        /// <summary>
        /// Shows the display label of the input stored in Arg1; the other three columns and their
        /// titles are empty.
        /// </summary>
        public static string GetParam1(BlockItem item)
        {
            return EnumDisplayNameAttribute.GetLabel((AnalogInputs)item.Block.Arg1);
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
            return Properties.Resources.Input;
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
        /// Null until UpdateBlockItem sets it; the properties read it without a check.
        /// </summary>
        private BlockItem currentItem;
        public void UpdateBlockItem(BlockItem selected)
        {
            this.currentItem = selected;
            RaiseAllPropertyChanged();
        }
        /// <summary>
        /// Raises change notices for every property, not only the one a setter touched.
        /// </summary>
        public override void ParameterChanged()
        {
            this.RaiseAllPropertyChanged();
        }
    }
}

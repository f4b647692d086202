/*
 * Wraps one Parameter for binding. Config fields are copied once in the constructor, and the value
 * is read from and written to the wrapped parameter. Both setters skip unchanged values, call
 * UndoManager before writing, then raise ParameterChanged and property notifications. The
 * selection maps display strings to stored values by their shared index in two config lists.
 */
using BlockEditor2.Model;
using SolriroUI.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BlockEditor2.ViewModel
{
    public class ParameterItem : ViewModelBase
    {
        public int Assort { get; set; }
        public int No { get; set; }
        public string Name { get; set; }

        public ParametersConfig.ValueTypes ValueType { get; set; }
        /// <summary>
        /// Value and both input properties read through this object, so they show its current value
        /// rather than a copy.
        /// </summary>
        Parameter parameter;

        /// <summary>
        /// Both setters invoke this without a null check, so a handler must be attached before any
        /// value change or the call throws NullReferenceException.
        /// </summary>
        public event System.Action ParameterChanged = null;

        public ParameterItem(Parameter p)
        {
            parameter = p;
            ValueType = p.Config.ParameterType;
            Assort = p.Config.Assort;
            No = p.Config.No;
            Name = p.Config.Name;
            NumericMin = p.Config.NumericMin;
            NumericMax = p.Config.NumericMax;
            // The selection list is assigned by reference, so it is the same list object as the
            // config's, not a copy.
            ParameterSelectionItems = p.Config.ParameterSelectionItems;
        }

        public uint Value
        {
            get
            {
                return parameter.Value;
            }
        }

        public Visibility ValueVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public uint NumericInputValue
        {
            get
            {
                return parameter.Value;
            }
            set
            {
                // An equal value returns without recording undo or raising events, so setting the
                // same number twice leaves one undo step.
                if (parameter.Value != value)
                {
                    // Undo is called while the parameter still holds the old value, before the
                    // write below.
                    UndoManager.Instance.Do(this);
                    parameter.Value = value;
                    ParameterChanged();
                    OnPropertyChanged(() => NumericInputValue);
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public long NumericMax { get; private set; }

        public long NumericMin { get; private set; }

        public List<string> ParameterSelectionItems { get; set; }

        public string ParameterSelectedItem
        {
            get
            {
                // With stored values [0, 5, 9] and value 5, index is 1 and the second label is
                // shown; a value missing from the list gives -1 and the indexer throws
                // ArgumentOutOfRangeException.
                var index = parameter.Config.ParameterSelectionItemsValue.IndexOf(parameter.Value);
                return ParameterSelectionItems[index];
            }
            set
            {
                // A label whose mapped value already matches returns early with no undo or events;
                // an unknown label throws.
                var index = ParameterSelectionItems.IndexOf(value);
                if (index >= 0)
                {
                    if (parameter.Value == parameter.Config.ParameterSelectionItemsValue[index])
                    {
                        return;
                    }
                    UndoManager.Instance.Do(this);
                    parameter.Value = parameter.Config.ParameterSelectionItemsValue[index];
                }
                else
                {
                    throw new NotImplementedException();
                }
                ParameterChanged();
                OnPropertyChanged(() => ParameterSelectedItem);
                OnPropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Refreshes every value-bound view without setting a value or recording undo.
        /// </summary>
        public void RaiseOnPropertyChanged()
        {
            OnPropertyChanged(() => ParameterSelectedItem);
            OnPropertyChanged(() => NumericInputValue);
            OnPropertyChanged(() => Value);
        }
    }
}

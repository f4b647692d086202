using System;
using System.Windows;
using static SolriroUI.MessageDialog;

namespace BlockEditor2.ViewModel.Dialogs
{
    /// <summary>
    /// A page shown in a DialogWindow. The window hands it the delegates it needs to close itself,
    /// show messages, busy screens and nested dialogs.
    /// </summary>
    public interface IDialogVm
    {
        void EnterDialog();
        void ExitDialog();

        Action CloseDialogWindow { get; set; }
        Func<string, MessageTypes, MessageBoxResult> ShowMessageDialog { get; set; }
        Action<string, Action> ShowSplash { get; set; }
        Action CloseSplash { get; set; }
        Action<IDialogVm> ShowDialogWindow { get; set; }
    }
}

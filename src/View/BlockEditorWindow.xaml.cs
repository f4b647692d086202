/*
 * Hosts the main editor window and turns its view model's events into dialogs. At construction it
 * subscribes five handlers to the view model found in DataContext. Each handler opens a modal
 * child window, a message dialog with localized button captions or a splash, or else closes the
 * splash or the window. The modal handlers block until the user finishes, so a result such as the
 * message answer is already written into the event args when the raising code resumes.
 */
using System;
using System.Windows;
using SolriroUI;
using SolriroUI.Dialogs;

using BlockEditor2.ViewModel;
using BlockEditor2.ViewModel.Dialogs;
using BlockEditor2.Properties;


namespace BlockEditor2.View {
    /// <summary>
    /// BlockEditorWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class BlockEditorWindow : Window {
        private DialogWindow dialogWindow;
        private SplashDialog splashDialog;


        public BlockEditorWindow() {
            InitializeComponent();
            // The handlers are subscribed only when the XAML-created DataContext is a
            // BlockEditorWindowVm; with any other context, none of these dialogs is ever raised.
            if (this.DataContext is BlockEditor2.ViewModel.BlockEditorWindowVm vm) {
                vm.ShowDialogWindowEvent += ShowDialogWindow;
                vm.ShowMessageDialogEvent += ShowMessageDialog;
                vm.ShowSplashDialogEvent += ShowSplashDialog;
                vm.CloseSplashDialogEvent += CloseSplashDialog;
                vm.CloseWindowEvent += CloseWindow;
            }
        }

        private void ShowDialogWindow(object sender, IDialogVm dwVm) {
            dialogWindow = new DialogWindow(dwVm, TitleBar.ButtonVisibility.CloseOnly) {
                Owner = this
            };
            // ShowDialog runs in a Loaded-priority Invoke on the dialog's dispatcher, which is
            // this window's UI thread. So this method returns only after the child closes, and
            // then the owner is reactivated and the field cleared.
            dialogWindow.Dispatcher.Invoke(
                new Action(() => {
                    dialogWindow.ShowDialog();   // dialog window内部での処理終了まで処理を戻さない
                }), System.Windows.Threading.DispatcherPriority.Loaded);

            dialogWindow.Owner.Activate();
            dialogWindow = null;
        }


        private void ShowMessageDialog(object sender, ViewModel.ShowMessageArgs args) {
            string[] captions;

            // Captions follow the button order of the type; for example, YesNoCancel gives Yes,
            // No, Cancel. Any unlisted type gets an empty array.
            switch (args.Type) {
                case MessageDialog.MessageTypes.YesNo:
                    captions = new[] { Properties.Resources.MsgDlgYes, Properties.Resources.MsgDlgNo };
                    break;
                case MessageDialog.MessageTypes.YesNoCancel:
                    captions = new[] { Properties.Resources.MsgDlgYes, Properties.Resources.MsgDlgNo, Properties.Resources.MsgDlgCancel };
                    break;
                case MessageDialog.MessageTypes.OkCancel:
                    captions = new[] { Properties.Resources.MsgDlgOk, Properties.Resources.MsgDlgCancel };
                    break;
                case MessageDialog.MessageTypes.Ok:
                    captions = new[] { Properties.Resources.MsgDlgOk };
                    break;
                default:
                    captions = new string[0];
                    break;
            }

            args.Result = MessageDialog.ShowDialogEx(args.Type, args.Message, this, captions);
        }

        private void ShowSplashDialog(object sender, ViewModel.ShowMessageArgs args) {
            splashDialog = new SplashDialog(this);
            // The cancel action is passed as null; the splashDialog field keeps the instance so
            // CloseSplashDialog can close it later.
            splashDialog.Show(args.Message, null);
        }

        private void CloseSplashDialog(object sender, EventArgs args) {
            splashDialog.Close();
        }


        private void CloseWindow(object sender, EventArgs e) {
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            MonitorBorder.Height = 30;
        }
    }
}

/*
 * Hosts a dialog page view model in a modal child window and hands that page its window
 * operations. The constructor stores the page in this window's DialogWindowVm and assigns five
 * delegates on the page, so the page can close the window, show message boxes and splashes, and
 * open nested DialogWindows. Once the native handle exists, Win32 calls give the window a modal
 * dialog frame and clear its icons. SetNoResize can later lock resizing. Back, forward and refresh
 * navigation in the hosted frame is cancelled.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Navigation;
using System.Runtime.InteropServices;
using BlockEditor2.ViewModel;
using BlockEditor2.ViewModel.Dialogs;
using SolriroUI;
using SolriroUI.Dialogs;


namespace BlockEditor2.View {
    /// <summary>
    /// DialogWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DialogWindow : Window {
        private DialogWindow dialogWindow;
        private SplashDialog splash;
        private static class NativeMethods {
            [DllImport("user32.dll")]
            internal static extern int GetWindowLong(IntPtr hwnd, int index);

            [DllImport("user32.dll")]
            internal static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

            [DllImport("user32.dll")]
            internal static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

            [DllImport("user32.dll")]
            internal static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

            /// ウィンドウサイズ変更関連のSysCommand
            [DllImport("user32.dll")]
            internal static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

            [DllImport("user32.dll")]
            internal static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        }

        /// <summary>
        /// Win32 values passed to the imports below: the extended-style index and bits, the
        /// SetWindowPos flags, the set-icon message, and the system menu command IDs with their
        /// EnableMenuItem flags.
        /// </summary>
        private const int GWL_EXSTYLE = (-20);
        private const int WS_EX_DLGMODALFRAME = 0x00000001;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const uint WM_SETICON = 0x0080;

        private const uint MF_BYCOMMAND = 0x00000000;
        private const uint MF_DISABLED = 0x00000002;
        private const uint SC_MAXIMIZE = 0xF030; //WM_SYSCOMMAND
        private const uint SC_MINIMIZE = 0xF020; //WM_SYSCOMMAND
        private const uint SC_RESTORE = 0xF120; //WM_SYSCOMMAND
        private const uint SC_SIZE = 0xF000; //WM_SYSCOMMAND

        public DialogWindow(BlockEditor2.ViewModel.Dialogs.IDialogVm pageVm, TitleBar.ButtonVisibility visibility = TitleBar.ButtonVisibility.CloseOnly) {
            InitializeComponent();

            ((DialogWindowVm)this.DataContext).DialogPageVm = pageVm;

            // The page calls back into this window through these delegates, so a page passed to a
            // new DialogWindow is rebound to the newest one.
            pageVm.CloseDialogWindow = CloseDialogWindow;
            pageVm.ShowMessageDialog = ShowMessageDialog;
            pageVm.ShowSplash = ShowSplash;
            pageVm.CloseSplash = CloseSplash;
            pageVm.ShowDialogWindow = ShowDialogWindow;
        }

        public virtual MessageBoxResult ShowMessageDialog(string message, MessageDialog.MessageTypes type) {
            return MessageDialog.ShowDialog(type, message, this);
        }

        public virtual void ShowSplash(string message, Action cancelAction) {
            // Only one splash exists at a time. A call made while one is open is ignored, and the
            // first message stays.
            if (splash != null)
                return;

            splash = new SplashDialog(this);
            splash.Show(message, cancelAction);
        }

        public virtual void CloseSplash() {
            // Clearing the field lets the next ShowSplash create a new splash; with none open,
            // this does nothing.
            if (splash != null) {
                splash.Close();
                splash = null;
            }
        }

        public virtual void ShowDialogWindow(IDialogVm dwVm) {
            dialogWindow = new DialogWindow(dwVm, TitleBar.ButtonVisibility.CloseOnly) {
                Owner = this
            };
            // The nested dialog is owned by this dialog, and this call blocks until it closes;
            // Activate then brings this dialog back to the front.
            dialogWindow.Dispatcher.Invoke(
                new Action(() => {
                    dialogWindow.ShowDialog();   // dialog window内部での処理終了まで処理を戻さない
                }), System.Windows.Threading.DispatcherPriority.Loaded);

            Activate();   // 自画面を最前面に戻す
            dialogWindow = null;
        }


        /// <summary>
        /// Needs the native handle, which exists from OnSourceInitialized on. Besides ResizeMode,
        /// it disables maximize, size, minimize and restore in the system menu.
        /// </summary>
        public void SetNoResize() {
            this.ResizeMode = ResizeMode.NoResize;
            var handle = new WindowInteropHelper(this).Handle;
            var sysMenuHandle = NativeMethods.GetSystemMenu(handle, false);

            NativeMethods.EnableMenuItem(sysMenuHandle, SC_MAXIMIZE, MF_DISABLED);
            NativeMethods.EnableMenuItem(sysMenuHandle, SC_SIZE, MF_DISABLED);
            NativeMethods.EnableMenuItem(sysMenuHandle, SC_MINIMIZE, MF_DISABLED);
            NativeMethods.EnableMenuItem(sysMenuHandle, SC_RESTORE, MF_DISABLED);
        }



        /// <summary>
        /// Owner must be set, as ShowDialogWindow does. Briefly making it topmost pulls it in
        /// front; resetting Topmost right away keeps it from staying above other windows.
        /// </summary>
        public void CloseDialogWindow() {
            Close();
            Owner.Activate();
            Owner.Topmost = true;  // 親画面をアクティブに戻すために一旦最前面にする。
            Owner.Topmost = false;   // 再度親画面が起動された際に最前面に留まらないように最前面化を解除しておく
            Owner.Focus();
        }

        /// <summary>
        /// OnSourceInitialized.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e) {
            // Runs once the HWND exists, the first point where these style calls can act on it.
            base.OnSourceInitialized(e);

            // フレームなしのダイアログに見えるように修正する
            IntPtr handle = new WindowInteropHelper(this).Handle;
            int style = NativeMethods.GetWindowLong(handle, GWL_EXSTYLE);

            NativeMethods.SetWindowLong(handle, GWL_EXSTYLE, style | WS_EX_DLGMODALFRAME);

            // WM_SETICON with a null icon clears the big (1) and then the small (0) icon slot.
            NativeMethods.SendMessage(handle, WM_SETICON, new IntPtr(1), IntPtr.Zero);
            NativeMethods.SendMessage(handle, WM_SETICON, IntPtr.Zero, IntPtr.Zero);
            // With no size, move or z-order change, SWP_FRAMECHANGED only makes Windows redraw the
            // frame with the new extended style.
            NativeMethods.SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }

        private void DialogFrame_Navigating(object sender, NavigatingCancelEventArgs e) {
            // Only new navigations proceed. Back, forward and refresh, which cover the remaining
            // modes, are cancelled so the frame cannot return to a page from its history.
            switch (e.NavigationMode) {
                case NavigationMode.New:
                    break;
                case NavigationMode.Back:
                case NavigationMode.Forward:
                case NavigationMode.Refresh:
                    e.Cancel = true;
                    break;
            }
        }
    }
}

/*
 * Drives the main block editor window: it keeps the block, parameter and pin lists shown in the
 * view, swaps in the settings page that matches the selected block, and runs the menu, list and
 * undo commands. Lists are rebuilt from BlockEditorManager.Instance.Params after a file open or an
 * amp read, always in the order blocks, parameters, pins. Dialogs are never opened here; they are
 * raised as events for the view to handle, and message results come back through the event args.
 * While monitoring is on, MonitorManager updates move the highlighted block and pin states, and
 * most editing and file commands report themselves disabled. Amp writes go first to RAM, then to
 * EEPROM, and the CanExecute checks follow BlockEditorManager.Instance.AmpRAMSync to keep that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BlockEditor2.Common;
using static SolriroUI.MessageDialog;
using SolriroUI.ViewModel;
using BlockEditor2.Model;
using BlockEditor2.ViewModel.Dialogs;
using BlockEditor2.ViewModel.Pages;
using BlockEditor2.Properties;

using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace BlockEditor2.ViewModel
{
    /// <summary>
    /// View model bound to the editor window. One page view model exists per block type, and each
    /// is reused on every selection rather than rebuilt.
    /// </summary>
    public class BlockEditorWindowVm : ViewModelBase
    {
        // --- ViewModelのPageリスト ---
        #region Block Setting Pages

        private BlockSetting01h PageBlockSetting01h { get; set; } = new BlockSetting01h();
        private BlockSetting02h PageBlockSetting02h { get; set; } = new BlockSetting02h();
        private BlockSetting03h PageBlockSetting03h { get; set; } = new BlockSetting03h();
        private BlockSetting04h PageBlockSetting04h { get; set; } = new BlockSetting04h();
        private BlockSetting05h PageBlockSetting05h { get; set; } = new BlockSetting05h();
        private BlockSetting06h PageBlockSetting06h { get; set; } = new BlockSetting06h();
        private BlockSetting07h PageBlockSetting07h { get; set; } = new BlockSetting07h();
        private BlockSetting08h PageBlockSetting08h { get; set; } = new BlockSetting08h();
        private BlockSetting09h PageBlockSetting09h { get; set; } = new BlockSetting09h();
        private BlockSetting0Ah PageBlockSetting0Ah { get; set; } = new BlockSetting0Ah();

        /// <summary>
        /// Pages for the 6xh and 7xh block types; the 72h and 76h pages also raise watch-item
        /// updates that the constructor hooks to the warning refresh.
        /// </summary>
        private BlockSetting60h PageBlockSetting60h { get; set; } = new BlockSetting60h();
        private BlockSetting61h PageBlockSetting61h { get; set; } = new BlockSetting61h();
        private BlockSetting62h PageBlockSetting62h { get; set; } = new BlockSetting62h();

        private BlockSetting70h PageBlockSetting70h { get; set; } = new BlockSetting70h();
        private BlockSetting71h PageBlockSetting71h { get; set; } = new BlockSetting71h();
        private BlockSetting72h PageBlockSetting72h { get; set; } = new BlockSetting72h();
        private BlockSetting73h PageBlockSetting73h { get; set; } = new BlockSetting73h();
        private BlockSetting74h PageBlockSetting74h { get; set; } = new BlockSetting74h();
        private BlockSetting75h PageBlockSetting75h { get; set; } = new BlockSetting75h();
        private BlockSetting76h PageBlockSetting76h { get; set; } = new BlockSetting76h();

        /// <summary>
        /// Fallback pages: Empty is shown for unset blocks and lets the user pick a type, and
        /// Unsupported is shown for blocks of a type this editor cannot edit.
        /// </summary>
        private BlockSettingEmpty PageBlockSettingEmpty { get; set; } = new BlockSettingEmpty();
        private BlockSettingUnsupported PageBlockSettingUnSupported { get; set; } = new BlockSettingUnsupported();

        #endregion


        // --- Event処理 ---
        #region Events

        public event EventHandler<IDialogVm> ShowDialogWindowEvent;             // ダイアログ表示
        /// <summary>
        /// The message dialog handler is expected to write the user's choice into
        /// ShowMessageArgs.Result, which ShowMessageDialog hands back to the caller.
        /// </summary>
        public event EventHandler<ShowMessageArgs> ShowMessageDialogEvent;      // メッセージダイアログ表示
        public event EventHandler<ShowMessageArgs> ShowSplashDialogEvent;       // スプラッシュダイアログ表示
        public event EventHandler<EventArgs> CloseSplashDialogEvent;            // スプラッシュダイアログ非表示
        public event EventHandler<EventArgs> CloseWindowEvent;                  // ウィンドウを閉じる
        #endregion


        // --- Model ---
        #region Property

        public PageVMBase CurrentPageVm { get; set; }

        #endregion

        // --- メニューのコマンド ---
        #region Menu Command
        public DelegateCommand OpenCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand CommentCommand { get; private set; }
        public DelegateCommand ReadCommand { get; private set; }
        public DelegateCommand WriteCommand { get; private set; }
        public DelegateCommand WriteEEPCommand { get; private set; }
        public DelegateCommand ExitCommand { get; private set; }

        public DelegateCommand UndoCommand { get; private set; }
        public DelegateCommand RedoCommand { get; private set; }
        #endregion

        // --- ブロックリストボタンのコマンド ---
        #region Block Command

        public DelegateCommand SelectedBlockItemChangedCommand { get; private set; }
        public DelegateCommand BlockItemDoubleClickCommand { get; private set; }
        public DelegateCommand BlockItemRightClickCommand { get; private set; }
        public DelegateCommand BlockItemDeleteCommand { get; private set; }
        public DelegateCommand BlockItemDeleteEmptyCommand{ get; private set; }
        public DelegateCommand BlockItemInsertCommand { get; private set; }
        public DelegateCommand BlockItemCopyCommand { get; private set; }
        public DelegateCommand BlockItemPasteCommand { get; private set; }
        #endregion


        #region Properties

        /// <summary>
        /// Setting the selection also reruns page selection, so assigning this property alone is
        /// enough to switch the settings page.
        /// </summary>
        public BlockItem SelectedBlockItem {
            set {
                selectedBlockItem = value;
                OnPropertyChanged( () => SelectedBlockItem );
                SelectedBlockItemChangedCommandExec();
            }
            get { return selectedBlockItem; }
        }
        
        /// <summary>
        /// Gives an empty string when nothing is selected, so bindings never see null.
        /// </summary>
        public string SelectedBlockItemName {
            get { 
                if(null == SelectedBlockItem)
                {
                    return string.Empty;
                }
                return SelectedBlockItem.TypeString;
            }
        }

        /// <summary>
        /// Turning monitoring on or off starts or stops MonitorManager and then refreshes every
        /// command whose CanExecute depends on the monitoring flag. Assigning the current value
        /// does nothing at all.
        /// </summary>
        public bool OnMonitoring {
            set { 
                if (onMonitoring != value) {
                    if (value) 
                    {
                        // Before monitoring starts, a RAM copy that is out of sync with the editor
                        // prompts the user; only a Yes answer writes to RAM first, and any other
                        // answer still starts monitoring on the old contents.
                        if(BlockEditorManager.Instance.AmpRAMSync == BlockEditorManager.SyncState.NotSync) 
                        {
                            var result = ShowMessageDialog(Resources.AmpRAMNotSyncMsg, MessageTypes.Question);
                            if (MessageBoxResult.Yes == result)
                            {
                                WriteCommandExec();
                            }
                        }
                        MonitorManager.Instance.Start();
                    } 
                    else 
                    {
                        MonitorManager.Instance.Stop();
                    }
                    // The field changes only after Start or Stop has been called, so CanExecute
                    // checks still read the old flag while those calls run.
                    onMonitoring = value;
                    OnPropertyChanged(() => OnMonitoring);

                    // These are the commands whose CanExecute reads the monitoring flag; a new
                    // command gated on monitoring must be added to this list or its button will
                    // not update.
                    BlockItemDeleteCommand.RaiseCanExecuteChanged();
                    BlockItemDeleteEmptyCommand.RaiseCanExecuteChanged();
                    BlockItemInsertCommand.RaiseCanExecuteChanged();
                    BlockItemCopyCommand.RaiseCanExecuteChanged();
                    BlockItemPasteCommand.RaiseCanExecuteChanged();
                    UndoCommand.RaiseCanExecuteChanged();
                    RedoCommand.RaiseCanExecuteChanged();
                    OpenCommand.RaiseCanExecuteChanged();
                    SaveCommand.RaiseCanExecuteChanged();
                    CommentCommand.RaiseCanExecuteChanged();
                    ReadCommand.RaiseCanExecuteChanged();
                    WriteCommand.RaiseCanExecuteChanged();
                    WriteEEPCommand.RaiseCanExecuteChanged();

                }
            }
            get { return onMonitoring; }
        }

        public string OnMonitoringBlock {
            set {
                onMonitoringBlock = value;
                OnPropertyChanged( () => OnMonitoringBlock );
            }
            get { return onMonitoringBlock; }
        }

        /// <summary>
        /// Counts both Connect and ReConnect as online; any other state, such as DisConnect, is
        /// offline.
        /// </summary>
        public bool IsOnline {
            get { 
                return BlockEditorManager.ConnectionState.Connect == connectionState ||
                       BlockEditorManager.ConnectionState.ReConnect == connectionState;
            }
        }

        #endregion

        // --- リスト ---
        #region List

        // Block
        public ObservableCollection<BlockItem> BlockItems { get; private set; } = new ObservableCollection<BlockItem>();

        // Parameter
        public ObservableCollection<ParameterItem> ParameterItems { get; private set; } = new ObservableCollection<ParameterItem>();

        // Pins
        public ObservableCollection<PinItem> PinItems { get; private set; } = new ObservableCollection<PinItem>();

        #endregion

        // --- Member variable ---

        private bool onMonitoring;
        /// <summary>
        /// Last state reported through NotifyAmpState; IsOnline is computed from it.
        /// </summary>
        private BlockEditorManager.ConnectionState connectionState;

        private BlockItem selectedBlockItem;
        /// <summary>
        /// Holds a copy of the block taken by the copy command. It is a separate item that never
        /// appears in BlockItems, so later edits to the source block do not change what gets
        /// inserted or pasted.
        /// </summary>
        private BlockItem clipboardBlockItem = new BlockItem(new Block());

        /// <summary>
        /// Index of the row highlighted by monitoring. It starts at 0, so the first monitor update
        /// resets row 0's colors before highlighting the reported row.
        /// </summary>
        private int lastMonitorBlockNumber = 0;
        private string onMonitoringBlock = string.Empty;

        /// <summary>
        /// Builds all commands and wires the page events. Item commands that change blocks are
        /// disabled while monitoring, and each pairs an Exec method with a Can method.
        /// </summary>
        public BlockEditorWindowVm()
        {
            // Only in the designer, one sample 01h block is added so the list has something to
            // show.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                var designVal = new BlockItem(new Block());
                designVal.ClearAs(BlockItem.BlockFunctionTypes.Block01h);
                BlockItems.Add(designVal);
            }

            // コマンド
            // View設定
            SelectedBlockItemChangedCommand = new DelegateCommand(SelectedBlockItemChangedCommandExec);

            // ブロック
            BlockItemDoubleClickCommand = new DelegateCommand(BlockItemDoubleClickCommandExec);
            BlockItemDeleteCommand = new DelegateCommand(BlockItemDeleteCommandExec, CanBlockItemDeleteCommandExec);
            BlockItemDeleteEmptyCommand = new DelegateCommand(BlockItemDeleteEmptyCommandExec, CanBlockItemDeleteCommandExec);
            BlockItemInsertCommand = new DelegateCommand(BlockItemInsertCommandExec, CanBlockItemInsertCommandExec);
            BlockItemCopyCommand = new DelegateCommand(BlockItemCopyCommandExec, CanBlockItemCopyCommandExec);
            BlockItemPasteCommand = new DelegateCommand(BlockItemPasteCommandExec, CanBlockItemPasteCommandExec);

            // メニュー
            UndoCommand = new DelegateCommand(UndoCommandExec, CanUndoCommandExec);
            RedoCommand = new DelegateCommand(RedoCommandExec, CanRedoCommandExec);
            OpenCommand = new DelegateCommand(OpenCommandExec, CanOpenCommandExec);
            SaveCommand = new DelegateCommand(SaveCommandExec, CanSaveCommandExec);
            CommentCommand = new DelegateCommand(CommentCommandExec, CanCommentCommandExec);
            ReadCommand = new DelegateCommand(ReadCommandExec, CanReadCommandExec);
            WriteCommand = new DelegateCommand(WriteCommandExec, CanWriteCommandExec);
            WriteEEPCommand = new DelegateCommand(WriteEEPCommandExec, CanWriteEEPCommandExec);
            ExitCommand = new DelegateCommand(ExitCommandExec, CanExitCommandExec);

            // 未設定ブロック->ブロックタイプ変更-> ブロック内容表示更新, ブロック情報更新
            PageBlockSettingEmpty.UpdateBlockType += SelectedBlockItemChangedCommandExec;
            // The Empty page's type change is handled by two subscribers. The page selection runs
            // first, so the block, which now has a concrete type, opens in its own page.
            // UpdateBlocks runs second and refreshes the block selections and every row.
            PageBlockSettingEmpty.UpdateBlockType += UpdateBlocks;

            // DO設定->ウォーニング更新
            PageBlockSetting72h.UpdateWatchItems += UpdateWarnings;

            // AI設定-> ウォーニング更新
            PageBlockSetting76h.UpdateWatchItems += UpdateWarnings;

            // 未サポートブロック削除->ブロックリストから選択したブロック削除
            PageBlockSettingUnSupported.DeleteUnsupported += BlockItemDeleteCommandExec;

            // ブロックモニタリング
            MonitorManager.Instance.Update += MonitorUpdateEvent;
            // Runs the monitoring setter once at startup with false.
            OnMonitoring = false;
        }

        #region Public Method

        // --- Event処理 ---
        public void ShowDialogWindow(IDialogVm dwVm)
        {
            // Without a subscriber the call is skipped and nothing is shown.
            ShowDialogWindowEvent?.Invoke(this, dwVm);
        }

        /// <summary>
        /// Returns whatever Result the args hold after the handlers have run. Callers here compare
        /// only against particular answers, such as Yes or No, so an unset result acts like "not
        /// that answer".
        /// </summary>
        public MessageBoxResult ShowMessageDialog(string message, MessageTypes type = MessageTypes.Information)
        {
            var param = new ShowMessageArgs(){ Message = message, Type = type };
            // The call is synchronous, so the handler must finish showing the dialog and set
            // Result before the next line reads it.
            ShowMessageDialogEvent?.Invoke(this, param);
            return param.Result;
        }

        /// <summary>
        /// The splash screen is shown around long amp or file operations; each caller pairs it with
        /// CloseSplashDialog on every exit path.
        /// </summary>
        public void ShowSplashDialog(string message)
        {
            var param = new ShowMessageArgs() { Message = message };
            ShowSplashDialogEvent?.Invoke(this, param);
        }

        public void CloseSplashDialog()
        {
            // Passes null args; handlers must not dereference them.
            CloseSplashDialogEvent?.Invoke(this, null);
        }

        #endregion

        // --- View設定コマンド処理 ---
        #region View Setting Cmmand Exec

        public void SelectedBlockItemChangedCommandExec()
        {
            // With no selection the current page and bindings are left unchanged.
            if (null == SelectedBlockItem)
            {
                return;
            }
            // Maps each block type to its single page instance, sets it as current, and loads the
            // selected item into it. A type with no case keeps the previous page, yet the two
            // change notifications below still fire.
            switch (SelectedBlockItem.Type) {
                case BlockItem.BlockFunctionTypes.Block01h:
                    CurrentPageVm = PageBlockSetting01h;
                    PageBlockSetting01h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block02h:
                    CurrentPageVm = PageBlockSetting02h;
                    PageBlockSetting02h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block03h:
                    CurrentPageVm = PageBlockSetting03h;
                    PageBlockSetting03h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block04h:
                    CurrentPageVm = PageBlockSetting04h;
                    PageBlockSetting04h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block05h:
                    CurrentPageVm = PageBlockSetting05h;
                    PageBlockSetting05h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block06h:
                    CurrentPageVm = PageBlockSetting06h;
                    PageBlockSetting06h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block07h:
                    CurrentPageVm = PageBlockSetting07h;
                    PageBlockSetting07h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block08h:
                    CurrentPageVm = PageBlockSetting08h;
                    PageBlockSetting08h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block09h:
                    CurrentPageVm = PageBlockSetting09h;
                    PageBlockSetting09h.UpdateBlockItem(SelectedBlockItem);
                    break;
                // The 0Ah, 0Bh and 0Ch block types share the 0Ah page.
                case BlockItem.BlockFunctionTypes.Block0Ah:
                case BlockItem.BlockFunctionTypes.Block0Bh:
                case BlockItem.BlockFunctionTypes.Block0Ch:
                    CurrentPageVm = PageBlockSetting0Ah;
                    PageBlockSetting0Ah.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block60h:
                    CurrentPageVm = PageBlockSetting60h;
                    PageBlockSetting60h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block61h:
                    CurrentPageVm = PageBlockSetting61h;
                    PageBlockSetting61h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block62h:
                    CurrentPageVm = PageBlockSetting62h;
                    PageBlockSetting62h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block70h:
                    CurrentPageVm = PageBlockSetting70h;
                    PageBlockSetting70h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block71h:
                    CurrentPageVm = PageBlockSetting71h;
                    PageBlockSetting71h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block72h:
                    CurrentPageVm = PageBlockSetting72h;
                    PageBlockSetting72h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block73h:
                    CurrentPageVm = PageBlockSetting73h;
                    PageBlockSetting73h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block74h:
                    CurrentPageVm = PageBlockSetting74h;
                    PageBlockSetting74h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block75h:
                    CurrentPageVm = PageBlockSetting75h;
                    PageBlockSetting75h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Block76h:
                    CurrentPageVm = PageBlockSetting76h;
                    PageBlockSetting76h.UpdateBlockItem(SelectedBlockItem);
                    break;
                case BlockItem.BlockFunctionTypes.Empty:
                    CurrentPageVm = PageBlockSettingEmpty;
                    PageBlockSettingEmpty.UpdateBlockItem(SelectedBlockItem);
                    break;
                // Unsupported blocks get a page whose delete action is wired to the normal block
                // delete.
                case BlockItem.BlockFunctionTypes.BlockUnsupported:
                    CurrentPageVm = PageBlockSettingUnSupported;
                    PageBlockSettingUnSupported.UpdateBlockItem(selectedBlockItem);
                    break;
            }
            // CurrentPageVm is a plain auto property, so the view learns of the page switch only
            // through this notification.
            OnPropertyChanged(() => CurrentPageVm);
            OnPropertyChanged(() => SelectedBlockItemName);
        }

        #endregion

        // --- リストの更新 ---
        #region UpdateBlocks

        public void UpdateBlocks()
        {
            // Refreshes the shared block selection list first, so the page and rows that redraw
            // next read the new block names. CurrentPageVm must already be set, which
            // CreateBlockItems ensures by selecting the first block.
            BlockItemsSelections.Instance.UpdateBlocks();
            // Also used as the handler for every parameter item's ParameterChanged, so any
            // parameter edit redraws the current page and every block row.
            CurrentPageVm.ParameterChanged();
            foreach(var item in BlockItems)
            {
                item.ParameterChanged();
            }
        }

        #endregion

        #region UpdateParameters

        /// <summary>
        /// Forces each parameter row to re-read its values without rebuilding ParameterItems.
        /// </summary>
        public void UpdateParameters() {
            foreach(var parameterItem in ParameterItems)
            {
                parameterItem.RaiseOnPropertyChanged();
            }
        }

        #endregion
       
        #region UpdateButtonEnabled

        /// <summary>
        /// Refreshes the amp and history commands whose state can change after undo or redo,
        /// without touching the editing commands.
        /// </summary>
        public void UpdateButtonEnabled()
        {
            ReadCommand.RaiseCanExecuteChanged();           
            WriteCommand.RaiseCanExecuteChanged();
            WriteEEPCommand.RaiseCanExecuteChanged();
            UndoCommand.RaiseCanExecuteChanged();
            RedoCommand.RaiseCanExecuteChanged();
        }
        #endregion

        // --- アプリケーション設定 ---
        #region ApplicationEvent

        public void OnClose(object sender, EventArgs e)
        {
            // Stops MonitorManager when the window closes, through the setter, if monitoring is
            // still on.
            OnMonitoring = false;
        }

        /// <summary>
        /// Decides whether the window may close by setting e.Cancel. Online, the question is
        /// whether to write unsynced data to the amp; offline, whether to save an edited file.
        /// </summary>
        public void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Online takes priority: an online session with local edits is never asked to save to
            // a file.
            if (IsOnline)
            {
                // Only the state where RAM and EEPROM are both synced skips the prompt.
                if(BlockEditorManager.Instance.AmpRAMSync != BlockEditorManager.SyncState.SyncRAM_SyncEEP)
                {
                    var res = ShowMessageDialog(Resources.MsgCheckWriteEEP, MessageTypes.YesNoCancel);
                    switch (res)
                    {
                        case MessageBoxResult.Yes:
                            ShowSplashDialog(Resources.MsgWriteAmp);
                            // With RAM out of sync, RAM is written before EEPROM, which matches
                            // the order the Write and WriteEEP commands enforce. With RAM already
                            // synced, only EEPROM is written.
                            if (BlockEditorManager.Instance.AmpRAMSync == BlockEditorManager.SyncState.NotSync)
                            {
                                bool resultRam = BlockEditorManager.Instance.WriteParams(Params.WriteTypes.RAM);
                                if (!resultRam)
                                {
                                    CloseSplashDialog();
                                    ShowMessageDialog(Resources.MsgWriteDisconnection);
                                    e.Cancel = true;
                                    // This break leaves the switch, not only the if, so a failed
                                    // RAM write never goes on to the EEPROM write and the close is
                                    // cancelled.
                                    break;
                                }
                            }
                            var result = BlockEditorManager.Instance.WriteParams(Params.WriteTypes.EEPROM);
                            if (!result)
                            {
                                CloseSplashDialog();
                                ShowMessageDialog(Resources.MsgWriteDisconnection);
                                e.Cancel = true;
                                break;
                            }
                            CloseSplashDialog();
                            break;
                        // No closes the window without writing, and the amp keeps its current
                        // contents.
                        case MessageBoxResult.No:
                            break;
                        case MessageBoxResult.Cancel:
                        // Cancel, and any result the dialog did not set to Yes or No, keeps the
                        // window open.
                        default:
                            e.Cancel = true;
                            break;
                    }
                }
            }
            else if (BlockEditorManager.Instance.IsEdited)
            {
                // Offline with unsaved edits, Yes closes the window only if SaveFile reports
                // success. A missing comment or a cancelled save dialog keeps the window open.
                var result = ShowMessageDialog(Resources.MsgCheckSaveChangedFile, MessageTypes.YesNoCancel);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        // SaveFile returns false when the comment step or the save dialog is
                        // cancelled, and that keeps the window open.
                        e.Cancel = !SaveFile();
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                    default:
                        e.Cancel = true;
                        break;
                }
            }
        }

        #endregion

        #region Create Block Parameter List

        public void CreateBlockItems()
        {
            // Rebuilds the rows from the manager's current blocks, one BlockItem per block, in
            // order. Row index and block number therefore match, which the delete, insert and
            // monitoring code rely on.
            BlockItems.Clear();
            var blocks = BlockEditorManager.Instance.Params.Blocks;

            foreach (var item in blocks)
            {
                BlockItems.Add(new BlockItem(item));
            }
            BlockItemsSelections.Instance.UpdateBlocks();           
            // First() throws on an empty block list, so Params.Blocks must hold at least one
            // block. This selection also sets CurrentPageVm, which UpdateBlocks needs.
            SelectedBlockItem = BlockItems.First();
            SelectedBlockItemChangedCommandExec();
        }

        public void CreateParameterItems()
        {
            // Rebuilds the rows with fresh ParameterItem wrappers around the manager's current
            // parameters.
            ParameterItems.Clear();
            var parameters = BlockEditorManager.Instance.Params.Parameters; 
            foreach(var item in parameters)
            {
                var paramItem = new ParameterItem(item);
                // Hooking every parameter to UpdateBlocks is what makes block rows and the current
                // page show parameter edits.
                paramItem.ParameterChanged += UpdateBlocks;
                ParameterItems.Add( paramItem );
            }
        }

        public void CreatePinItems()
        {
            PinItems.Clear();
            // Each pin row shows the config's Symbol as its name and the config's Name as its
            // description. States start unset and are filled in only by monitor updates.
            var pinsConfig = BlockEditorManager.Instance.PinsConfigs;

            foreach (var config in pinsConfig)
            {
                var pin = new PinItem()
                {
                    Name = config.Symbol,
                    Description = config.Name
                };
                PinItems.Add(pin);
            }
        }

        #endregion

        #region File Control

        /// <summary>
        /// Opens a file chosen through a dialog. Returns false if the dialog is cancelled or the
        /// load fails.
        /// </summary>
        public bool OpenFile()
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = Resources.DefaultObj;
            // ShowDialog returns a nullable bool, so both false and null count as cancelled.
            if (dialog.ShowDialog() != true)
            {
                return false;
            }         
            // OpenParams reports its result as an integer code. 0 rebuilds all three lists, 1
            // shows a read-failure message, and any other code fails without a message.
            var result = BlockEditorManager.Instance.OpenParams(dialog.FileName);
            switch (result)
            {
                case 0:
                    CreateBlockItems();
                    CreateParameterItems();
                    CreatePinItems();
                    return true;
                case 1:
                    ShowMessageDialog(Resources.MsgErrorFailedReadFile);
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Loads the given path with the same result handling as the dialog overload, and without
        /// asking the user for a file.
        /// </summary>
        public bool OpenFile(string filename)
        {
            var result = BlockEditorManager.Instance.OpenParams(filename);
            switch (result)
            {
                case 0:
                    CreateBlockItems();
                    CreateParameterItems();
                    CreatePinItems();
                    return true;
                case 1:
                    ShowMessageDialog(Resources.MsgErrorFailedReadFile);
                    return false;
                default:
                    return false;
            }
        }

        public bool ReadAmp()
        {
            // Reads the parameters from the connected amp. On failure the existing lists are left
            // as they were and an error is shown; on success all three lists are rebuilt from the
            // new data.
            var result = BlockEditorManager.Instance.ReadParams();
            if (!result)
            {
                ShowMessageDialog(Resources.MsgErrorFailedReadAmp);
                return false;
            }
            CreateBlockItems();
            CreateParameterItems();
            CreatePinItems();
            return true;
        }
        #endregion


        // --- PCL通信通知イベント ---
        #region MonitorManagerEvent

        internal void NotifyAmpState(BlockEditorManager.ConnectionState state)
        {
            // Called whenever the amp connection changes. A disconnect switches monitoring off
            // through the setter, which stops MonitorManager and re-enables the editing commands.
            connectionState = state;
            if (connectionState == BlockEditorManager.ConnectionState.DisConnect)
            {
                OnMonitoring = false;
            }
            // IsOnline is derived from connectionState, so the view needs an explicit
            // notification, and the amp commands must re-check their CanExecute.
            OnPropertyChanged(() => IsOnline);
            ReadCommand.RaiseCanExecuteChanged();
            WriteCommand.RaiseCanExecuteChanged();
            WriteEEPCommand.RaiseCanExecuteChanged();
        }
        #endregion



        #region BlockCommand

        /// <summary>
        /// The double-click command is wired to this method, and the method does nothing.
        /// </summary>
        void BlockItemDoubleClickCommandExec()
        {

        }

        /// <summary>
        /// Deletes the selected block by shifting every later block up one row and emptying the
        /// last row, so the number of rows never changes. Row objects stay in place; only their
        /// contents are copied.
        /// </summary>
        void BlockItemDeleteCommandExec()
        {
            // The undo record is made before anything changes, with the item as it was.
            UndoManager.Instance.Do(selectedBlockItem);

            // lastIndex comes from the manager's block count, so BlockItems must hold at least
            // that many rows.
            int delIndex = BlockItems.IndexOf(SelectedBlockItem);
            int lastIndex = BlockEditorManager.Instance.BlockCount - 1;

            // Lets every row adjust any stored block reference at or after the deleted index by
            // -1, before the contents move.
            foreach (var item in BlockItems)
            {
                item.IndexChanged(delIndex, -1);
            }
            // Example: with 5 blocks and row 1 deleted, the contents move 2→1, 3→2 and 4→3, and
            // row 4 is then emptied. The selected row object now holds the former row 2 block.
            for (int i = delIndex; i < lastIndex; i++)
            {
                BlockItems[i + 1].CopyTo(BlockItems[i]);
            }

            BlockItems[lastIndex].ClearAs(BlockItem.BlockFunctionTypes.Empty);

            // Block references have changed, so the lists are refreshed and the page is reloaded,
            // because the selected row now holds different contents.
            UpdateBlocks();
            SelectedBlockItemChangedCommandExec();
        }

        /// <summary>
        /// Empties the selected block in place, without moving any other block, which differs from
        /// the normal delete.
        /// </summary>
        void BlockItemDeleteEmptyCommandExec()
        {
            UndoManager.Instance.Do(selectedBlockItem);
        
            // Type changes to Empty, so the page selection that runs next shows the Empty page.
            SelectedBlockItem.ClearAs(BlockItem.BlockFunctionTypes.Empty);

            UpdateBlocks();
            SelectedBlockItemChangedCommandExec();
        }

        /// <summary>
        /// Shared by both delete commands: deleting is blocked only while monitoring.
        /// </summary>
        bool CanBlockItemDeleteCommandExec()
        {
            return !onMonitoring;
        }

        /// <summary>
        /// Inserts a block at the selected row by shifting the contents of that row and every later
        /// row down one. The row count is fixed, so the last block is lost.
        /// </summary>
        void BlockItemInsertCommandExec()
        {
            int insertIndex = BlockItems.IndexOf(SelectedBlockItem);
            int lastIndex;

            // The user is warned only when the last row holds a block that the shift would push
            // out. Only an explicit No stops the insert.
            if(BlockItem.BlockFunctionTypes.Empty != BlockItems[BlockEditorManager.Instance.BlockCount - 1].Type )
            {
                var res = ShowMessageDialog(Resources.MsgBlockLastInsert, MessageTypes.Question);
                if(res == MessageBoxResult.No)
                {
                    return;
                }
            }
            // The undo record comes after the confirmation, so an insert the user declines leaves
            // no history entry.
            UndoManager.Instance.Do(selectedBlockItem);

            // Example: with 5 blocks and an insert at row 1, lastIndex starts at 3 and the
            // contents move 3→4, 2→3 and 1→2, in that order. Going from the bottom up keeps each
            // row from being overwritten before it has been copied.
            lastIndex = BlockEditorManager.Instance.BlockCount - 2;            
            foreach (var item in BlockItems)
            {
                item.IndexChanged(insertIndex, +1);
            }
            // insertIndex is used only as the loop bound; lastIndex is what counts down.
            for (; insertIndex <= lastIndex; lastIndex--)
            {
                BlockItems[lastIndex].CopyTo(BlockItems[lastIndex + 1]);
            }

            // A row marked IsCopy means a copy is waiting, so the new row is filled from the
            // clipboard and not left empty.
            bool isCopied = false;
            foreach (var item in BlockItems)
            {
                if (item.IsCopy)
                {
                    isCopied = true;
                }
            }
            // SelectedBlockItem is the row object at insertIndex, because rows never move, so the
            // clipboard content lands in the newly opened slot.
            if (isCopied)
            {
                clipboardBlockItem.CopyTo(SelectedBlockItem);
                CopyClear();
            }
            else
            {
                // Without a pending copy, the opened slot becomes an Empty block.
                BlockItems[insertIndex].ClearAs(BlockItem.BlockFunctionTypes.Empty);
            }

            UpdateBlocks();
            SelectedBlockItemChangedCommandExec();
        }

        /// <summary>
        /// Inserting is blocked only while monitoring.
        /// </summary>
        bool CanBlockItemInsertCommandExec()
        {
            return !onMonitoring;
        }

        /// <summary>
        /// Ends copy mode: clears every IsCopy mark and sets each row's context menu insert label
        /// back to plain Insert. The clipboard content itself is kept.
        /// </summary>
        void CopyClear()
        {
            // Where is lazy, so the enumeration runs during the loop below, which changes only a
            // flag on each item and not the collection.
            var copyBlocks = BlockItems.Where(elm => elm.IsCopy);
            foreach (var elm in copyBlocks)
            {
                elm.IsCopy = false;
            }
            foreach (var item in BlockItems)
            {
                item.RightClickInsert = Resources.Insert;
            }
        }

        /// <summary>
        /// Attached to the 72h and 76h pages' watch-item updates, so an edit on those pages
        /// re-evaluates the warnings of every row.
        /// </summary>
        void UpdateWarnings()
        {
            foreach(var item in BlockItems)
            {
                item.WarningChanged();
            }
        }

        void BlockItemCopyCommandExec()
        {
            // Takes a snapshot of the selected block into the clipboard item, replacing any
            // earlier copy.
            SelectedBlockItem.CopyTo(clipboardBlockItem);

            // At most one row is marked as the copy source at a time, so any earlier mark is
            // cleared first.
            var copyBlocks = BlockItems.Where(elm => elm.IsCopy);
            foreach (var elm in copyBlocks)
            {
                elm.IsCopy = false;
            }
            // InsertのブロックをInsert Copy Blockに変更
            foreach (var item in BlockItems)
            {
                // The relabel switches every row's insert menu entry to insert-the-copy, which
                // matches how BlockItemInsertCommandExec fills the new row from the clipboard.
                item.RightClickInsert = Resources.InsertCopyBlock;
            }

            // This mark is what the insert command checks to decide to use the clipboard.
            SelectedBlockItem.IsCopy = true;
        }

        /// <summary>
        /// Unsupported blocks cannot be copied; any other block can be, when monitoring is off.
        /// </summary>
        bool CanBlockItemCopyCommandExec()
        {
            if (selectedBlockItem.Type == BlockItem.BlockFunctionTypes.BlockUnsupported)
            {
                return false;
            }
            return !onMonitoring;
        }

        void BlockItemPasteCommandExec()
        {
            // Pasting overwrites the selected block, so it needs a Yes; any other answer leaves
            // the block and copy mode unchanged.
            var res = ShowMessageDialog(Resources.MsgBlockPaste, MessageTypes.Question);
            if (res == MessageBoxResult.Yes)
            {
                // The undo record is made before the overwrite, like the other editing commands.
                UndoManager.Instance.Do(selectedBlockItem);

                // The pasted content replaces the selected row in place, and copy mode then ends,
                // so the copy is used once.
                clipboardBlockItem.CopyTo(SelectedBlockItem);
                CopyClear();
                UpdateBlocks();
                SelectedBlockItemChangedCommandExec();
            }
        }

        /// <summary>
        /// Pasting is enabled even when nothing has been copied; the clipboard item starts as a new
        /// BlockItem around an empty Block.
        /// </summary>
        bool CanBlockItemPasteCommandExec()
        {
            return !onMonitoring;
        }

        #endregion


        // Monitor event
        #region Monitoring


        void MonitorUpdateEvent(object sender, MonitorData data)
        {
            // A block number of 0 or more marks the block being run; a negative number means no
            // current block and clears the highlight and pins.
            if (0 <= data.BlockNumber)
            {
                // Both indices must be valid BlockItems rows. If the block number does not change,
                // the same row is reset and then highlighted again.
                BlockItem lastSelected = BlockItems[lastMonitorBlockNumber];
                BlockItem updatedSelected = BlockItems[data.BlockNumber];

                lastSelected.IsCurrent = Visibility.Collapsed;
                lastSelected.BgColor = "White";
                lastSelected.Color = "LightGray";
                lastSelected.FontWeight = "Normal";

                updatedSelected.IsCurrent = Visibility.Visible;
                updatedSelected.BgColor = "#5870D6";
                updatedSelected.Color = "White";
                updatedSelected.FontWeight = "Bold";
                lastMonitorBlockNumber = data.BlockNumber;

                // The running block's label comes from the shared block selection list at the same
                // index, so that list must be kept in step with BlockItems.
                OnMonitoringBlock = BlockItemsSelections.Instance.Blocks[data.BlockNumber];

                // Selecting through the property makes the settings page follow the running block
                // while monitoring.
                SelectedBlockItem = updatedSelected;
                OnPropertyChanged(() => selectedBlockItem);

                // Pin states are matched to rows by position, so the returned array must have at
                // least PinItems.Count entries, in the same order as PinsConfigs.
                var pinStates = data.GetPinState();
                for (int i = 0; i < PinItems.Count; ++i)
                {
                    PinItems[i].State = pinStates[i];
                }
            }
            else
            {
                // Negative block number: the label and the last highlighted row are reset.
                // lastMonitorBlockNumber is kept, so the next update resets this row again.
                OnMonitoringBlock = string.Empty;
                BlockItem lastSelected = BlockItems[lastMonitorBlockNumber];

                lastSelected.IsCurrent = Visibility.Collapsed;
                lastSelected.FontWeight = "Normal";
                lastSelected.BgColor = "White";
                lastSelected.Color = "LightGray";
                lastSelected.FontWeight = "Normal";

                OnPropertyChanged(() => OnMonitoring);

                for (int i = 0; i < PinItems.Count; ++i)
                {
                    PinItems[i].State = false;
                }
            }
        }

        #endregion

        // --- Undo, Redo ---
        #region History

        void UndoCommandExec()
        {
            UndoManager.Instance.Undo();
            UpdateButtonEnabled();
        }

        bool CanUndoCommandExec()
        {
            // Undo needs monitoring off and UndoManager reporting something to undo.
            return !OnMonitoring && UndoManager.Instance.IsEnabledUndo();
        }

        void RedoCommandExec()
        {
            UndoManager.Instance.Redo();
            UpdateButtonEnabled();
        }

        bool CanRedoCommandExec()
        {
            return !OnMonitoring && UndoManager.Instance.IsEnabledRedo();
        }
        #endregion

        // --- Menu File ---
        #region File Command

        void OpenCommandExec()
        {
            // Asks for a file first, so the splash screen appears only once a file has been
            // chosen.
            var dialog = new OpenFileDialog();
            dialog.Filter = Resources.DefaultObj;
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The result of OpenFile is not used; a failed load shows its message through
            // OpenFile, and the splash screen is still closed afterwards.
            ShowSplashDialog(Resources.MsgReadFile);
            OpenFile(dialog.FileName);
            CloseSplashDialog();
        }

        bool CanOpenCommandExec()
        {
            return !OnMonitoring;
        }

        void SaveCommandExec()
        {
            SaveFile();
        }

        bool SaveFile()
        {
            // CommentSet must succeed before any save dialog is shown; a false result ends the
            // save with no file written.
            if(!BlockEditorManager.Instance.CommentSet())
            {
                return false;
            }

            var dialog = new SaveFileDialog();
            // The default file name is the current local time as a 14-digit timestamp of year,
            // month, day, hour, minute and second.
            dialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            dialog.Filter = Resources.DefaultObj;
            if (dialog.ShowDialog() != true)
            {
                return false;
            }
            ShowSplashDialog(Resources.MagSaveFile);

            // Reports success once SaveParams returns. Whether the write worked is not checked
            // here.
            BlockEditorManager.Instance.SaveParams(dialog.FileName);

            CloseSplashDialog();
            return true;
        }

        bool CanSaveCommandExec()
        {
            return !OnMonitoring;
        }

        void CommentCommandExec()
        {
            // Runs the same comment step as saving, on its own, and its result is not used.
            BlockEditorManager.Instance.CommentSet();
        }

        bool CanCommentCommandExec()
        {
            return !OnMonitoring;
        }

        void ReadCommandExec()
        {
            // The splash screen wraps the read. ReadAmp shows its own error message, so its result
            // is not used here.
            ShowSplashDialog(Resources.MsgReadAmp);
            ReadAmp();
            CloseSplashDialog();
        }

        bool CanReadCommandExec()
        {
            // Reading needs a connection and monitoring off.
            return IsOnline && !OnMonitoring;
        }

        void WriteCommandExec()
        {
            // If any block is unsupported the user must confirm the write; only an explicit No
            // stops it.
            if (CheckBlockUnsupported())
            {
                var result = ShowMessageDialog(Resources.MsgBlockUnsupported, MessageTypes.Question);
                if (MessageBoxResult.No == result)
                {
                    return;
                }
            }
            // Writes to RAM only; EEPROM is a separate command that becomes enabled once RAM is
            // synced.
            ShowSplashDialog(Resources.MsgWriteAmp);
            bool res = BlockEditorManager.Instance.WriteParams(Params.WriteTypes.RAM);
            CloseSplashDialog();
            if (!res)
            {
                ShowMessageDialog( Resources.MsgWriteDisconnection );
            }
        }       

        bool CanWriteCommandExec()
        {
            // RAM writing is offered only while RAM is out of sync; after a successful write the
            // sync state is expected to change and disable this command.
            return IsOnline && !OnMonitoring && 
                BlockEditorManager.Instance.AmpRAMSync == BlockEditorManager.SyncState.NotSync;
        }

        /// <summary>
        /// Reports whether any row has the unsupported type; an empty list gives false.
        /// </summary>
        private bool CheckBlockUnsupported()
        {
            foreach (var item in BlockItems)
            {
                if (BlockItem.BlockFunctionTypes.BlockUnsupported == item.Type)
                {
                    return true;
                }
            }
            return false;
        }

        void WriteEEPCommandExec()
        {
            // Writes the current parameters to EEPROM. A false result is reported to the user as a
            // disconnection.
            ShowSplashDialog(Resources.MsgWriteEEP);
            bool res = BlockEditorManager.Instance.WriteParams(Params.WriteTypes.EEPROM);
            CloseSplashDialog();
            if(!res)
            {
                ShowMessageDialog(Resources.MsgWriteDisconnection);
            }
        }

        bool CanWriteEEPCommandExec()
        {
            // EEPROM writing is offered only in the SyncRAM state, so RAM must be written before
            // EEPROM.
            return IsOnline && !OnMonitoring &&
                BlockEditorManager.Instance.AmpRAMSync == BlockEditorManager.SyncState.SyncRAM;
        }
        
        void ExitCommandExec()
        {
            // Only asks the view to close. The view's Closing handling then runs OnClosing, which
            // may still cancel.
            CloseWindowEvent?.Invoke(this, null);
        }

        /// <summary>
        /// Exiting is always allowed; closing is decided in OnClosing.
        /// </summary>
        bool CanExitCommandExec()
        {
            return true;
        }
        #endregion
    }
}

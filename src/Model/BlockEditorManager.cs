/*
 * Holds the editor's shared state and routes file and drive loads, saves and writes through
 * host-supplied delegates. Start creates the window, links its view model to the undo manager,
 * loads data from the drive, a chosen file or the default file, and then shows the window modally.
 * Each load or write path converts between the Params dictionary and its Parameters and Blocks
 * lists, records in AmpRAMSync whether the editor matches the drive's RAM and EEPROM, and
 * refreshes the view model's buttons. IsEdited tracks unsaved changes across file loads, saves and
 * comment edits.
 */
using BlockEditor2.View;
using BlockEditor2.ViewModel;
using System;
using System.Collections.Generic;

namespace BlockEditor2.Model
{
    /// <summary>
    /// Process-wide singleton that holds the program model and its config lists. The host sets the
    /// WELVAREX6 callbacks; file and drive I/O goes through them.
    /// </summary>
    public class BlockEditorManager
    {
        public enum MotorTypes
        {
            Rotary,
            Linear
        }
        public MotorTypes MotorType { get; set; } = MotorTypes.Rotary;

        /// <summary>
        /// Number of blocks Params.DicToBlocks builds; Params maps 64 blocks per assort starting at
        /// 56, so the default 256 spans assorts 56 to 59.
        /// </summary>
        public int BlockCount { get; set; } = 256;

        /// <summary>
        /// Block Versionで利用する。
        /// </summary>
        private int blockVersion = 0; 
        /// <summary>
        /// Accepts only keys of BlockItem.SupportedBlocks; any other value, including negatives,
        /// silently falls back to 0.
        /// </summary>
        public int BlockVersion
        {
            get => blockVersion; 
            set
            {
                if (BlockItem.SupportedBlocks.ContainsKey(value))
                {
                    blockVersion = value;
                }
                else
                {
                    blockVersion = 0;
                }
            }
        }

        public List<ParametersConfig> ParametersConfigs { get; set; } = new List<ParametersConfig>();
        public List<PinsConfig> PinsConfigs { get; set; } = new List<PinsConfig>();
        public Params Params { get; private set; } = new Params();

        public enum ConnectionState
        {
            Connect,
            DisConnect,
            ReConnect
        }

        public enum StartTypes
        {
            Online,
            File,
            Default
        }

        internal enum Modes
        {
            Online,
            OnlineEEP,
            File
        }

        /// <summary>
        /// Label text follows MotorType, so changing the type changes every velocity unit shown
        /// afterwards.
        /// </summary>
        public string VelocityUnit => MotorType == MotorTypes.Rotary ? "r/min" : "mm/s";
        private BlockEditorWindowVm vm;

        private BlockEditorManager()
        {
        }

        BlockEditorWindow blockEditorWindow;
        /// <summary>
        /// True from Start until the window's Closed event, and also false after a failed load in
        /// Start.
        /// </summary>
        public bool IsWindowVisible => blockEditorWindow != null;

        internal SyncState AmpRAMSync { get; set; }

        /// <summary>
        /// Returns false without showing the window when the chosen load fails; otherwise blocks in
        /// ShowDialog until the window closes and returns true. vm stays set after close, so
        /// NotifyAmpState and the helper methods keep using the last view model.
        /// </summary>
        public bool Start(StartTypes type, ConnectionState state)
        {
            blockEditorWindow = new BlockEditorWindow();
            vm = (BlockEditorWindowVm)blockEditorWindow.DataContext;
            blockEditorWindow.Closed += vm.OnClose;
            blockEditorWindow.Closing += vm.OnClosing;
            vm.NotifyAmpState(state);

            #region Undoチェック追加

            // The undo history is reset before the view model is handed over, so each editing
            // session starts with an empty history.
            UndoManager.Instance.Initialize();
            vm.UpdateButtonEnabled();
            UndoManager.Instance.SetVm(vm);

            #endregion


            switch (type)
            {
                case StartTypes.Online:
                    if (!vm.ReadAmp())
                    {
                        blockEditorWindow = null;
                        return false;
                    }
                    // A successful drive read means the editor matches both RAM and EEPROM; the
                    // file and default paths below mark it as not synced.
                    AmpRAMSync = SyncState.SyncRAM_SyncEEP;
                    break;
                case StartTypes.File:
                    if (!vm.OpenFile())
                    {
                        blockEditorWindow = null;
                        return false;
                    }

                    AmpRAMSync = SyncState.NotSync;
                    break;
                case StartTypes.Default:
                    if (!vm.OpenFile(Properties.Resources.DefaultPath))
                    {
                        blockEditorWindow = null;
                        return false;
                    }

                    AmpRAMSync = SyncState.NotSync;
                    break;
            }

            // Attached only after a successful load, so the Closed handler clears the window
            // reference just for shown windows.
            blockEditorWindow.Closed += BlockEditorWindow_Closed;
            blockEditorWindow.ShowDialog();

            // Runs after the modal window has closed, to refresh button state for the final sync
            // and edit flags.
            vm.UpdateButtonEnabled();

            return true;
        }

        public void NotifyAmpState(ConnectionState state)
        {
            vm?.NotifyAmpState(state);
        }

        /// <summary>
        /// All six delegates default to null and are called without a null check, so the host must
        /// assign them before the matching method runs.
        /// </summary>
        public Func<MonitorData, bool> WELVAREX6ReadMonitorData { get; set; } = null;
        public Func<Params, bool> WELVAREX6ReadParams { get; set; } = null;
        public Func<Params, Params.WriteTypes, bool> WELVAREX6WriteParams { get; set; } = null;
        public Func<Params, string, bool> WELVAREX6SaveParams { get; set; } = null;
        public Func<Params, string, int> WELVAREX6OpenParams { get; set; } = null;
        public Func<bool> WELVAREX6CommentSet { get; set; } = null;

        /// <summary>
        /// The host's return code is passed through; only 0 takes the success path, which rebuilds
        /// the lists, marks the data as not synced with the drive and clears IsEdited.
        /// </summary>
        internal int OpenParams(string path)
        {
            var result = WELVAREX6OpenParams(Params, path);

            if (result == 0)
            {
                Params.DicToParameters();
                Params.DicToBlocks();
                AmpRAMSync = SyncState.NotSync;
                vm.UpdateButtonEnabled();
                IsEdited = false;
            }
            return result;
        }
        internal bool SaveParams(string path)
        {
            // Lists are copied into the dictionary first because the host saves from ParamsDic, so
            // edits made only to Parameters or Blocks would otherwise be lost.
            Params.ParametersToDic();
            Params.BlocksToDic();

            if (WELVAREX6SaveParams(Params, path))
            {
                IsEdited = false;
                return true;
            }

            return false;
        }
        internal bool ReadParams()
        {
            if (WELVAREX6ReadParams(Params))
            {
                Params.DicToParameters();
                Params.DicToBlocks();
                AmpRAMSync = SyncState.SyncRAM_SyncEEP;
                vm.UpdateButtonEnabled();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writing to EEPROM marks RAM and EEPROM both in sync, while a RAM write marks only RAM; a
        /// failed write leaves AmpRAMSync and the buttons unchanged.
        /// </summary>
        internal bool WriteParams(Params.WriteTypes type)
        {
            Params.ParametersToDic();
            Params.BlocksToDic();

            if (WELVAREX6WriteParams(Params, type))
            {
                if (type == Model.Params.WriteTypes.EEPROM)
                    AmpRAMSync = SyncState.SyncRAM_SyncEEP;
                else
                    AmpRAMSync = SyncState.SyncRAM;

                vm.UpdateButtonEnabled();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike a save, a successful comment edit sets IsEdited rather than clearing it.
        /// </summary>
        internal bool CommentSet()
        {
            // ※　ここでダーティーフラグをON！！！
            if (WELVAREX6CommentSet())
            {
                IsEdited = true;
                return true;
            }

            return false;
        }

        internal bool UpdateMonitor(MonitorData monitor)
        {
            return WELVAREX6ReadMonitorData(monitor);
        }

        #region Implementation

        /// <summary>
        /// Tracks how the editor contents relate to the drive: matching RAM only, matching RAM and
        /// EEPROM, or not matching.
        /// </summary>
        internal enum SyncState
        {
            SyncRAM,
            SyncRAM_SyncEEP,
            NotSync,
        }

        internal bool IsEdited { get; set; } = false;

        #endregion

        #region Singleton

        /// <summary>
        /// Created with the type through the private constructor, so all callers share one manager
        /// and its Params.
        /// </summary>
        public static BlockEditorManager Instance { get; } = new BlockEditorManager();

        #endregion
        private void BlockEditorWindow_Closed(object sender, EventArgs e)
        {
            blockEditorWindow = null;
        }
    }

}

/*
 * Carries one poll of drive signal data and turns it into per-pin on/off flags, and runs a
 * background loop that fills it every 10 ms through BlockEditorManager.UpdateMonitor. Each result
 * is raised through the Update event via the captured dispatcher. Stop lets the loop do one last
 * poll, set BlockNumber to -1 and raise Update once more before it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;

namespace BlockEditor2.Model
{
    public class MonitorData
    {
        public List<PinsConfig> PinsConfigs { get; set; } = new List<PinsConfig>();

        /// <summary>
        /// Both words start at 0, so GetPinState reports every pin off until the first poll sets
        /// them.
        /// </summary>
        uint inData, outData;

        public uint SignalInData 
        { 
            set => inData = value; 
        }

        public uint SignalOutData 
        { 
            set => outData = value; 
        }
        public int BlockNumber { get; set;}

        /// <summary>
        /// Returns one flag per pin config in list order: a pin is true when any bit of its Mask is
        /// set in the input word for Input pins, or the output word otherwise. Example: Mask 0x0004
        /// with an input word of 0x0006 gives true.
        /// </summary>
        public List<bool> GetPinState()
        {
            return PinsConfigs.Select(cfg =>
            {
                    if (cfg.Type == PinsConfig.PinTypes.Input)
                    {
                        return Convert.ToBoolean(cfg.Mask & inData);
                    }
                    else
                    {
                        return Convert.ToBoolean(cfg.Mask & outData);
                    }
            }).ToList();
        }
    }

    class MonitorManager
    {
        bool monitoring = false;

        public event EventHandler<MonitorData> Update;

        /// <summary>
        /// One instance is reused for every poll, so handlers that keep the reference see later
        /// values.
        /// </summary>
        private MonitorData monitorData = new MonitorData();

        public static MonitorManager Instance { get; set; } = new MonitorManager();

        /// <summary>
        /// The dispatcher of the thread that first uses the manager, the window's UI thread, so
        /// Update is raised there and not on the polling thread.
        /// </summary>
        static System.Windows.Threading.Dispatcher Dispatcher { get; } = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        private MonitorManager()
        {
        }

        /// <summary>
        /// Each call starts a new polling task on the thread pool.
        /// </summary>
        public void Start()
        {
            monitoring = true;
            Task.Run(Execute);
        }
        /// <summary>
        /// Only clears the flag; the loop sees it after its current 10 ms sleep and then finishes.
        /// </summary>
        public void Stop()
        {
            monitoring = false;
        }

        private void Execute()
        {
            // Shares the manager's list itself, so changes to PinsConfigs show up in later polls.
            monitorData.PinsConfigs = BlockEditorManager.Instance.PinsConfigs;
            while (true)
            {
                System.Threading.Thread.Sleep(10);

                // ※　ここでは、GUIファイルを扱わないとする。⇒閉じるようにイベントを追加で解決。
                if (monitoring)
                {
                    BlockEditorManager.Instance.UpdateMonitor(monitorData);

                    // Invoke waits for the handlers to finish, so the next poll begins only after
                    // subscribers have handled this one.
                    Dispatcher.Invoke(() =>
                    {
                        Update?.Invoke(this, monitorData);
                    });

                }
                else
                {

                    BlockEditorManager.Instance.UpdateMonitor(monitorData);
                    // -1 marks the final update so subscribers can tell the loop has stopped.
                    monitorData.BlockNumber = -1;
                    Dispatcher.Invoke(() =>
                    {
                        Update?.Invoke(this, monitorData);
                    });
                    return;
                }
            }

        }
    }
}

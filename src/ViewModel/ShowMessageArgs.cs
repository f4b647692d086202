/*
 * Event data that holds a message text, its dialog type and a settable MessageBoxResult.
 */
using System;
using System.Windows;

namespace BlockEditor2.ViewModel
{
    public class ShowMessageArgs : EventArgs
    {
        public string Message { get; set; }
        public SolriroUI.MessageDialog.MessageTypes Type { get; set; }
        public MessageBoxResult Result { get; set; }
    }
}

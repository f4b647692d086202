/*
 * A dialog window's view model that hosts a page view model and forwards window lifecycle events
 * to it. It calls EnterDialog once content has rendered and ExitDialog on closing, and raises
 * change notifications for the overlay flag and the hosted page.
 */
using BlockEditor2.ViewModel.Dialogs;
using SolriroUI.ViewModel;
using System.ComponentModel;
using System.Windows;

namespace BlockEditor2.ViewModel
{
    public class DialogWindowVm : ViewModelBase
    {
        public new void ContentRendered()
        {
            // DialogPageVm must be set before rendering, since a null page makes this call throw
            // NullReferenceException.
            dialogPageVm.EnterDialog();
        }

        public new void Closing(CancelEventArgs e)
        {
            // e.Cancel is left untouched, so the window still closes after the page's exit
            // handling.
            dialogPageVm.ExitDialog();
        }

        public Window OwnerWindow { get; set; }

        private bool overlayVisibility;
        public bool OverlayVisibility
        {
            get => overlayVisibility;
            set
            {
                overlayVisibility = value;
                OnPropertyChanged(() => OverlayVisibility);
            }
        }

        private IDialogVm dialogPageVm = null;
        public IDialogVm DialogPageVm
        {
            get
            {
                return dialogPageVm;
            }
            set
            {
                dialogPageVm = value;
                OnPropertyChanged(() => DialogPageVm);
            }
        }
    }
}

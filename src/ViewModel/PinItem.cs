/*
 * A bindable pin entry whose write-only State sets an LED colour string, "Blue" when true and
 * "Gray" when false.
 */
using SolriroUI.ViewModel;

namespace BlockEditor2.ViewModel
{
    public class PinItem : ViewModelBase
    {
        public string Name { get; set; }
        public string Description { get; set; }

        private bool state;
        public bool State
        {
            set
            {
                state = value;
                // State has no getter, so the setter raises LedColor, the only property derived
                // from it.
                OnPropertyChanged(() => LedColor);
            }
        }
        public string LedColor
        {
            get
            {
                if (state)
                {
                    return "Blue";
                }
                else return "Gray";
            }
        }
    }
}

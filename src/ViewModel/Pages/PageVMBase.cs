using SolriroUI.ViewModel;

namespace BlockEditor2.ViewModel.Pages
{
    /// <summary>
    /// Base of the block setting pages. Pages that show no parameters in the block list (Empty and
    /// 0Ah to 0Ch) use the empty parameter texts here.
    /// </summary>
    public abstract class PageVMBase : ViewModelBase
    {
        /// <summary>
        /// Called after a parameter value changed, so the page can refresh what it derives from it.
        /// </summary>
        public abstract void ParameterChanged();

        public static string GetParam1(BlockItem item)
        {
            return string.Empty;
        }
        public static string GetParam2(BlockItem item)
        {
            return string.Empty;
        }
        public static string GetParam3(BlockItem item)
        {
            return string.Empty;
        }
        public static string GetParam4(BlockItem item)
        {
            return string.Empty;
        }
    }
}

// Stand-in for the outside UI library's title bar control: only the button choice the windows pass on.
namespace SolriroUI
{
    public class TitleBar
    {
        public enum ButtonVisibility
        {
            CloseOnly
        }
    }
}

using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting60hView : UserControl
    {
        public BlockSetting60hView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting0AhView : UserControl
    {
        public BlockSetting0AhView()
        {
            InitializeComponent();
        }
    }
}

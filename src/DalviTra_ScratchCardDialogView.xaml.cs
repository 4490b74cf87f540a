using System.Windows;
using System.Windows.Controls;

namespace DalviTra
{
    /// <summary>
    /// ScratchCardDialogView.xaml 的交互逻辑
    /// </summary>
    public partial class ScratchCardDialogView : UserControl
    {
        public ScratchCardDialogView()
        {
            InitializeComponent();
            // Binds to the shared singleton, so every dialog view reflects one selection state.
            this.DataContext = ScratchCardDialogVM.Instance;
        }

        private void StackPanel_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        { 
         // Swallowing bring-into-view stops focus changes inside the panel from scrolling an outer
         // scroll viewer.
         e.Handled = true;
        }
    }
}

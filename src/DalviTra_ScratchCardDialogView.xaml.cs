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

        /// <summary>
        /// Only a chosen category is written to the view model: its setter throws on null, which
        /// the combo box would write when its selection is cleared.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ScratchCardDialogVM.Instance.SelectScratchCardType = (ScratchCardType)e.AddedItems[0];
            }
        }
    }
}

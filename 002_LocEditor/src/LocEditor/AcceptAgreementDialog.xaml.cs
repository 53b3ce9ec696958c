/*
 * Window whose OK handler sets DialogResult to true, which closes the window and makes ShowDialog
 * return true to the caller.
 */
using System.Windows;
using System.Windows.Controls;

namespace LocEditor
{
    /// <summary>
    /// Interaction logic for AcceptAgreementDialog.xaml
    /// </summary>
    public partial class AcceptAgreementDialog : Window
    {
        public AcceptAgreementDialog()
        {
            InitializeComponent();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}

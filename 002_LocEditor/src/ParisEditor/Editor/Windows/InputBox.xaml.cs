/*
 * Modal prompt showing a caller-supplied title, an info label and a text box prefilled with a
 * default value. OK and Cancel set DialogResult, which closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace ParisEditor.Editor.Windows
{
    /// <summary>
    /// Interaction logic for InputBox.xaml
    /// </summary>
    public partial class InputBox : Window
    {
        public InputBox(string l_sTile, string l_sAdditionalInfo, string l_sDefaultValue)
        {
            InitializeComponent();
            this.Title = l_sTile;
            additionalInfo.Content = l_sAdditionalInfo;
            txtValue.Text = l_sDefaultValue;
            // Keyboard focus goes to the value box at construction, so the user can type at once.
            txtValue.Focus();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}

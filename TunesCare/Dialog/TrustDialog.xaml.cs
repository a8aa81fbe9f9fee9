/*
 * A dialog whose OK button only closes it, so ShowDialog returns false.
 */
using System.Windows;

namespace TunesCare.Dialog
{
    public partial class TrustDialog
    {
        public TrustDialog()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

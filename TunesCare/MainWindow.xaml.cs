using System;
using System.Windows.Input;

namespace TunesCare
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        // Pages pass paths from the application root, with or without the leading slash; the slash
        // keeps the frame from resolving them against the page that is shown.
        private void GoToPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            frame_main.Navigate(new Uri("/" + ((string)e.Parameter).TrimStart('/'), UriKind.Relative));
        }
    }
}

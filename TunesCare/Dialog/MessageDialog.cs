/*
 * Shows a message box titled TunesCare with only an OK button; QuestionWithOKTemplate adds a
 * question icon and any other type shows no icon.
 */
using System.Windows;

namespace TunesCare.Dialog
{
    public enum MessageDialogType
    {
        None,
        QuestionWithOKTemplate,
    }

    public static class MessageDialog
    {
        public static void ShowMessageA(string message, Window owner, MessageDialogType type)
        {
            MessageBox.Show(owner, message, "TunesCare", MessageBoxButton.OK,
                type == MessageDialogType.QuestionWithOKTemplate ? MessageBoxImage.Question : MessageBoxImage.None);
        }
    }
}

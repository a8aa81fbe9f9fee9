/*
 * Asks with a Yes/No box whether to register, using the Message_Register_Needed resource text; the
 * caller acts on the result.
 */
using System.Windows;
using TunesCare.Helper;

namespace TunesCare.Dialogs
{
    public static class NotifyRegisterDialog
    {
        public static MessageBoxResult Show(Window owner)
        {
            return MessageBox.Show(owner, LanguageHelper.GetInstance().GetString("Message_Register_Needed"),
                "TunesCare", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }
    }
}

/*
 * A modal dialog that takes an email and a registration code and closes only after RegisterHelper
 * accepts them; otherwise it stays open and shows a message.
 */
using System.Windows;
using TunesCare.Dialog;
using TunesCare.Helper;

namespace TunesCare.Dialogs
{
    public partial class RegisterDialog
    {
        public RegisterDialog()
        {
            InitializeComponent();
        }

        public static void ShowRegisterDialog()
        {
            new RegisterDialog { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        private void btn_register_Click(object sender, RoutedEventArgs e)
        {
            // Blank or whitespace-only fields are refused before the licence server is asked. A
            // refusal leaves the dialog open so the user can try again.
            if (string.IsNullOrWhiteSpace(tb_email.Text) || string.IsNullOrWhiteSpace(tb_code.Text))
                MessageDialog.ShowMessageA(LanguageHelper.GetInstance().GetString("Message_Register_Empty"), this,
                    MessageDialogType.None);
            else if (RegisterHelper.Instance().Register(tb_email.Text, tb_code.Text))
                Close();
            else
                MessageDialog.ShowMessageA(LanguageHelper.GetInstance().GetString("Message_Register_Refused"), this,
                    MessageDialogType.None);
        }
    }
}

// Stand-in for the maker's dispatcher helper.
using System;
using System.Windows;

namespace Peldabex.UI.Presentation
{
    public static class DispatcherHelper
    {
        public static void CheckBeginInvokeOnUI(Action action)
        {
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.BeginInvoke(action);
        }
    }
}

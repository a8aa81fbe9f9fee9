/*
 * One shared locator, whose InstallComponent view model is created once and then handed to every
 * caller.
 */
namespace TunesCare.ViewModels
{
    public class ViewModelLocator
    {
        private static readonly ViewModelLocator instance = new ViewModelLocator();

        public InstallComponentViewModel InstallComponent { get; } = new InstallComponentViewModel();

        public static ViewModelLocator GetInstance()
        {
            return instance;
        }
    }
}

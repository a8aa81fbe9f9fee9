using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DeviceService;
using TunesCare.Manager;

namespace TunesCare.Helper
{
    public enum RepairItunesStep
    {
        None,
        Repairing,
        RepairSucceed,
        RepairFailed,
        RepairInstallItunes,
        DeepRepairing,
        DeepRepairSucceed,
        DeepRepairFailed,
        DeepRepairInstallItunes,
    }

    public class RepairStepChangeEventArgs : EventArgs
    {
        public RepairItunesStep currentStep;
    }

    /// <summary>
    /// Repairs the iTunes library in the iTunes folder under My Music. Each step is reported
    /// through RepairStepChangeEvent; all but the first are raised on a worker task.
    /// </summary>
    public class ItunesRepairHelper
    {
        private static readonly ItunesRepairHelper instance = new ItunesRepairHelper();

        public event EventHandler<RepairStepChangeEventArgs> RepairStepChangeEvent;

        public static ItunesRepairHelper GetInstance()
        {
            return instance;
        }

        private static string ItunesFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), "iTunes"); }
        }

        public bool IsItunesInstalled()
        {
            return Directory.Exists(ItunesFolder);
        }

        /// <summary>
        /// Keeps the damaged library as iTunes Library.itl.bak and copies in the newest of the
        /// backups that iTunes keeps in Previous iTunes Libraries.
        /// </summary>
        public void Repair()
        {
            ChangeStep(RepairItunesStep.Repairing);
            Task.Factory.StartNew(() =>
            {
                if (!IsItunesInstalled())
                {
                    ChangeStep(RepairItunesStep.RepairInstallItunes);
                    return;
                }

                try
                {
                    var library = Path.Combine(ItunesFolder, "iTunes Library.itl");
                    var previous = new DirectoryInfo(Path.Combine(ItunesFolder, "Previous iTunes Libraries"));
                    var backup = previous.Exists
                        ? previous.GetFiles("*.itl").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()
                        : null;
                    if (File.Exists(library))
                        File.Move(library, library + ".bak", true);
                    backup?.CopyTo(library);
                    ChangeStep(RepairItunesStep.RepairSucceed);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    ChangeStep(RepairItunesStep.RepairFailed);
                }
            });
        }

        /// <summary>
        /// Deletes the pairing records so that the device pairs anew. A device that restarted and is
        /// still locked cannot trust the computer again, so nothing is deleted for it.
        /// </summary>
        public void DeepRepair()
        {
            ChangeStep(RepairItunesStep.DeepRepairing);
            Task.Factory.StartNew(() =>
            {
                if (!IsItunesInstalled())
                {
                    ChangeStep(RepairItunesStep.DeepRepairInstallItunes);
                    return;
                }

                if (DeviceManager.GetInstance().DeviceList
                    .Exists(d => d.State == DeviceState.ENUM_DEVICE_STATE_RESTART_NOT_UNLOCK))
                {
                    ChangeStep(RepairItunesStep.DeepRepairFailed);
                    return;
                }

                try
                {
                    var lockdown = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Apple", "Lockdown");
                    if (Directory.Exists(lockdown))
                        foreach (var record in Directory.GetFiles(lockdown))
                            File.Delete(record);
                    ChangeStep(RepairItunesStep.DeepRepairSucceed);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    ChangeStep(RepairItunesStep.DeepRepairFailed);
                }
            });
        }

        private void ChangeStep(RepairItunesStep step)
        {
            RepairStepChangeEvent?.Invoke(this, new RepairStepChangeEventArgs { currentStep = step });
        }
    }
}

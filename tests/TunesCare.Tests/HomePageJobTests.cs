/*
 * Drives the device list, the repair helper and registration through their singletons. Report
 * raises engine events, NewItunesFolder moves My Music to a fresh temporary folder, and Steps
 * captures the first and last step of a repair. The singletons keep state between tests, so each
 * test uses its own serial number or folder. The locked-device test reports its device
 * disconnected afterwards so that it does not block later deep repairs.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using DeviceService;
using TunesCare.Helper;
using TunesCare.Manager;
using Xunit;

namespace TunesCare.Tests
{
    /// <summary>
    /// The device engine, the device list and the helpers are singletons, so these tests run one
    /// at a time.
    /// </summary>
    [Collection("Singletons")]
    public class HomePageJobTests
    {
        private static void Report(DeviceState state, string serialNumber)
        {
            // Creating the device list first subscribes it to the engine; otherwise the event
            // would have no handler and the list would stay empty.
            DeviceManager.GetInstance();
            ReiBootWrapper.ReiBootWrapper.GetInstance()
                .ChangeDeviceMode(state, new DeviceInfo { SerialNumber = serialNumber, DeviceName = "iPhone" });
        }

        // Points My Music at a new folder and returns its iTunes folder, created when asked.
        private static string NewItunesFolder(bool installed)
        {
            var home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var itunes = Path.Combine(home, "Music", "iTunes");
            // When iTunes is not installed, only the Music folder is created, so IsItunesInstalled
            // returns false.
            Directory.CreateDirectory(installed ? itunes : Path.GetDirectoryName(itunes));
            // The tests rely on My Music resolving to Music under HOME, so that repairs look
            // inside this new folder.
            Environment.SetEnvironmentVariable("HOME", home);
            return itunes;
        }

        // Each run reports its first step at once and its last one from a worker task.
        private static RepairItunesStep[] Steps(Action run)
        {
            // A blocking collection lets the test wait for the step that the worker task raises on
            // another thread.
            var steps = new BlockingCollection<RepairItunesStep>();
            EventHandler<RepairStepChangeEventArgs> handler = (sender, e) => steps.Add(e.currentStep);
            ItunesRepairHelper.GetInstance().RepairStepChangeEvent += handler;
            try
            {
                run();
                // Each take waits up to five seconds. On a timeout the value stays at its default,
                // None, so the assert fails instead of hanging.
                steps.TryTake(out var first, 5000);
                steps.TryTake(out var last, 5000);
                return new[] { first, last };
            }
            finally
            {
                // Unsubscribing stops this handler from collecting steps from later tests on the
                // shared helper.
                ItunesRepairHelper.GetInstance().RepairStepChangeEvent -= handler;
            }
        }

        [Fact]
        public void EngineEventsUpdateOneEntryPerSerialNumber()
        {
            Report(DeviceState.ENUM_DEVICE_STATE_NORMAL, "SERIAL-1");
            Assert.Equal(DeviceState.ENUM_DEVICE_STATE_NORMAL,
                DeviceManager.GetInstance().DeviceList.Single(d => d.Info.SerialNumber == "SERIAL-1").State);

            // The second report for the same serial must change the existing entry; Single would
            // throw if a duplicate had been added.
            Report(DeviceState.ENUM_DEVICR_STATE_NO_CONNECT, "SERIAL-1");
            Assert.Equal(DeviceState.ENUM_DEVICR_STATE_NO_CONNECT,
                DeviceManager.GetInstance().DeviceList.Single(d => d.Info.SerialNumber == "SERIAL-1").State);
        }

        [Fact]
        public void RepairKeepsDamagedLibraryAndRestoresNewestBackup()
        {
            var itunes = NewItunesFolder(true);
            var library = Path.Combine(itunes, "iTunes Library.itl");
            File.WriteAllText(library, "damaged");
            var previous = Directory.CreateDirectory(Path.Combine(itunes, "Previous iTunes Libraries")).FullName;
            File.WriteAllText(Path.Combine(previous, "iTunes Library 2026-01-01.itl"), "old");
            // The older backup gets an early write time, while the newer one keeps the time it was
            // written, so ordering by LastWriteTimeUtc picks the "backup" file.
            File.SetLastWriteTimeUtc(Path.Combine(previous, "iTunes Library 2026-01-01.itl"), new DateTime(2026, 1, 1));
            File.WriteAllText(Path.Combine(previous, "iTunes Library 2026-06-01.itl"), "backup");

            // Repairing is raised on the calling thread before the task starts, so it is taken
            // first.
            Assert.Equal(new[] { RepairItunesStep.Repairing, RepairItunesStep.RepairSucceed },
                Steps(() => ItunesRepairHelper.GetInstance().Repair()));
            // The damaged library survives as the .bak file, and the newest backup takes its
            // place.
            Assert.Equal("damaged", File.ReadAllText(library + ".bak"));
            Assert.Equal("backup", File.ReadAllText(library));
        }

        [Fact]
        public void RepairWithoutItunesAsksToInstallIt()
        {
            NewItunesFolder(false);

            Assert.Equal(new[] { RepairItunesStep.Repairing, RepairItunesStep.RepairInstallItunes },
                Steps(() => ItunesRepairHelper.GetInstance().Repair()));
        }

        [Fact]
        public void DeepRepairFailsWhileADeviceStaysLocked()
        {
            NewItunesFolder(true);
            // The locked device is reported first, so the worker finds it in the device list and
            // deletes no pairing records.
            Report(DeviceState.ENUM_DEVICE_STATE_RESTART_NOT_UNLOCK, "SERIAL-LOCKED");
            try
            {
                Assert.Equal(new[] { RepairItunesStep.DeepRepairing, RepairItunesStep.DeepRepairFailed },
                    Steps(() => ItunesRepairHelper.GetInstance().DeepRepair()));
            }
            finally
            {
                // The entry stays in the shared list, so reporting it disconnected clears the
                // locked state for later deep repairs.
                Report(DeviceState.ENUM_DEVICR_STATE_NO_CONNECT, "SERIAL-LOCKED");
            }
        }

        [Fact]
        public void RegistrationRefusedByTheLicenceServerLeavesTheProgramUnregistered()
        {
            // Verify refuses these credentials, so Register returns false and the registered flag
            // stays false.
            Assert.False(RegisterHelper.Instance().Register("user@example.com", "ABCD-1234"));
            Assert.False(RegisterHelper.Instance().IsRegsitered());
        }
    }
}

/*
 * Shows the connected device on the main page and starts repairs through ItunesRepairHelper. Two
 * singleton events feed it: device mode changes from the wrapper update deviceState and the device
 * panels, and repair steps swap the status template, the progress ring and the OK icon. All UI
 * work for these events goes through DispatcherHelper.CheckBeginInvokeOnUI. On load, and when no
 * device is reported, the page scans DeviceManager's list for the first normal or untrusted device
 * and adopts its state and name. The fix button then reads deviceState to choose between the trust
 * dialog, an abnormal-device message and a repair.
 */
#region

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DeviceService;
using Microsoft.Win32;
using ReiBootWrapper;
using Peldabex.UI.Presentation;
using Peldabex.Util;
using Peldabex.UI.Windows.Controls;
using TunesCare.Dialog;
using TunesCare.Dialogs;
using TunesCare.Helper;
using TunesCare.Manager;
using TunesCare.ViewModels;
using WebLogWrapper;
using System.Windows.Media.Animation;
using System.Windows.Controls;
#endregion

namespace TunesCare.Pages
{
    /// <summary>
    /// page_main.xaml 的交互逻辑
    /// </summary>
    public partial class page_main
    {
        //动画缓存区
        private Storyboard connectStoryboard;
        private Storyboard disconnectStoryboard;
        private Storyboard deviceConnectStoryboardBegin;
        private Storyboard deviceConnectStoryboardEnd;

        /// <summary>
        /// Kept beside the other storyboard fields; nothing assigns or starts it.
        /// </summary>
        private Storyboard usbStoryboard;

        /// <summary>
        /// Holds a TrustDialog only while one is shown modally, from the mode handler or the fix
        /// button. Each handler that sees a usable device, or no device, closes it and clears the
        /// field.
        /// </summary>
        private TrustDialog trustDialog = null;

        /// <summary>
        /// Last device state reported by the wrapper. The button handler decides between the trust
        /// dialog, the abnormal-device message and a repair based on this value, so it must be
        /// written before any UI change in the state handler. Where the page shows a listed device
        /// instead, on load or when none is reported, it takes that device's state.
        /// </summary>
        private DeviceState deviceState = DeviceState.ENUM_DEVICE_STATE_NONE;
        /// <summary>
        /// Subscribes to the wrapper's mode events and the repair helper's step events, then caches
        /// four storyboards from the resource lookup.
        /// </summary>
        public page_main()
        {
            InitializeComponent();

            try
            {
                // If getting the wrapper or attaching the handler throws, the exception is
                // swallowed. The page then gets no mode events, and deviceState changes only
                // through the device-list scans.
                ReiBootWrapper.ReiBootWrapper.GetInstance().DeviceModeChangeEvent +=
                    Page_main_DeviceModePropertyChanged;
            }
            catch
            {
            }

            // Unlike the call above, this subscription is outside any try, so an exception from it
            // leaves the constructor.
            ItunesRepairHelper.GetInstance().RepairStepChangeEvent += Page_main_RepairStepChanged;
            //初始化动画缓存区
            connectStoryboard = (Storyboard)TryFindResource("ConnectedStoryboard");
            // TryFindResource returns null for a missing key, so each of these storyboard fields,
            // like the one before, can hold null.
            disconnectStoryboard = (Storyboard)TryFindResource("DisconnectedStoryboard");
            deviceConnectStoryboardBegin = (Storyboard)TryFindResource("DeviceConnectStoryboardBegin");
            deviceConnectStoryboardEnd = (Storyboard)TryFindResource("DeviceConnectStoryboardEnd");
        }

        /// <summary>
        /// Maps each repair step to the status area. Running steps show the spinning ring and
        /// disable the fix button, so no second repair can start from it. Finished steps stop and
        /// collapse the ring, show the OK icon and enable the button again. Every change is posted
        /// through CheckBeginInvokeOnUI, so the event may be raised from any thread.
        /// </summary>
        private void Page_main_RepairStepChanged(object sender, RepairStepChangeEventArgs e)
        {
            switch (e.currentStep)
            {
                case RepairItunesStep.DeepRepairSucceed:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        tb_FixiTunesLib.ContentTemplate =
                            (DataTemplate)tb_FixiTunesLib.TryFindResource("fixSucceedInDeepModeTemplate");
                        ring_FixiTunes.IsActive = false;
                        ring_FixiTunes.Visibility = Visibility.Collapsed;
                        icon_ok.Visibility = Visibility.Visible;
                        btn_fix_iTunes_lib.IsEnabled = true;
                    });

                    break;
                // Only a normal success sends a report; the deep-mode success above changes the UI
                // only.
                case RepairItunesStep.RepairSucceed:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        tb_FixiTunesLib.ContentTemplate =
                            (DataTemplate)tb_FixiTunesLib.TryFindResource("fixSucceedTemplate");
                        ring_FixiTunes.IsActive = false;
                        ring_FixiTunes.Visibility = Visibility.Collapsed;
                        icon_ok.Visibility = Visibility.Visible;
                        btn_fix_iTunes_lib.IsEnabled = true;

                        // The report runs on a thread-pool task, so the string lookups and the
                        // GAReport call don't hold up the dispatcher. Nothing waits on the task or
                        // observes its exceptions.
                        Task.Factory.StartNew(() =>
                        {
                            var uid = "";
                            var category = "TunesCare";
                            var actionName = "";
                            var lable = LanguageHelper.GetInstance().GetString("Category_Rapair_Rate");
                            var action = LanguageHelper.GetInstance().GetString("Action_HomeFixiTunesSyncSuccess");
                            var optLabel = "";
                            var optValue = "";
                            CWebLogWrapper.GetInstance()
                                .GAReport(uid, category, actionName, lable, action, optLabel, optValue);
                        });
                    });

                    break;
                case RepairItunesStep.Repairing:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ring_FixiTunes.Visibility = Visibility.Visible;
                        ring_FixiTunes.IsActive = true;
                        icon_ok.Visibility = Visibility.Collapsed;
                        btn_fix_iTunes_lib.IsEnabled = false;
                        tb_FixiTunesLib.ContentTemplate =
                            (DataTemplate)tb_FixiTunesLib.TryFindResource("repairingTemplate");
                    });
                    break;
                case RepairItunesStep.DeepRepairing:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ring_FixiTunes.Visibility = Visibility.Visible;
                        ring_FixiTunes.IsActive = true;
                        icon_ok.Visibility = Visibility.Collapsed;
                        btn_fix_iTunes_lib.IsEnabled = false;
                        tb_FixiTunesLib.ContentTemplate =
                            (DataTemplate)tb_FixiTunesLib.TryFindResource("repairingTemplate");
                    });
                    break;
                case RepairItunesStep.DeepRepairFailed:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        tb_FixiTunesLib.ContentTemplate =
                            (DataTemplate)tb_FixiTunesLib.TryFindResource("fixSucceedTemplate");
                        ring_FixiTunes.IsActive = false;
                        ring_FixiTunes.Visibility = Visibility.Collapsed;
                        icon_ok.Visibility = Visibility.Visible;
                        btn_fix_iTunes_lib.IsEnabled = true;

                        MessageDialog.ShowMessageA(LanguageHelper.GetInstance().GetString("messagebox_devicelocked"),
                            Application.Current.MainWindow, MessageDialogType.None);
                    });
                    break;
                case RepairItunesStep.None:
                    break;
                case RepairItunesStep.DeepRepairInstallItunes:
                    break;
                case RepairItunesStep.RepairInstallItunes:
                    break;
                case RepairItunesStep.RepairFailed:
                    break;
            }
        }

        /// <summary>
        /// Three separate if blocks, not else-if, pick the UI for the new state. Each state matches
        /// at most one of them, so states outside these five get only the deviceState update.
        /// </summary>
        private void Page_main_DeviceModePropertyChanged(object sender, DeviceModeChangedArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                deviceState = e.State;
                // In recovery the trust dialog opens modally inside the dispatcher callback. Its
                // nested loop runs later mode events, and a repeated recovery leaves it open as is.
                if (e.State == DeviceState.ENUM_DEVICE_STATE_RECOVERY)
                {
                    icon_ok.Visibility = Visibility.Collapsed;
                    ring_FixiTunes.IsActive = false;
                    tb_FixiTunesLib.ContentTemplate =
                        (DataTemplate)tb_FixiTunesLib.TryFindResource("noConnectTemplate");
                    // The field is set before ShowDialog. A NONE, NO_CONNECT, NORMAL or NOT_TRUST
                    // event that the dialog's nested loop runs can then find the dialog and close
                    // it. ShowDialog then returns, and the field is cleared.
                    if (trustDialog == null)
                    {
                        trustDialog = new TrustDialog();
                        trustDialog.Owner = Application.Current.MainWindow;
                        trustDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        trustDialog.ShowDialog();
                        trustDialog = null;
                    }
                }

                // No device reported: reset the panels and the status, then fall back to the first
                // listed device that is normal or untrusted, if there is one.
                if (e.State == DeviceState.ENUM_DEVICE_STATE_NONE || e.State == DeviceState.ENUM_DEVICR_STATE_NO_CONNECT)
                {
                    ring_FixiTunes.IsActive = false;
                    ring_FixiTunes.Visibility = Visibility.Collapsed;
                    stackPanel1.Visibility = Visibility.Visible;
                    stackPanel2.Visibility = Visibility.Visible;
                    icon_ok.Visibility = Visibility.Hidden;
                    // The registry check picks NotifyContent's margin. If either uninstall value
                    // is found, the panel sits at top 80 and bottom 24; otherwise at top 58 and
                    // bottom 124. The button is hidden in both cases.
                    if (is_Icarefone_Install())
                    {
                        NotifyContent.Margin = new Thickness(250, 80, 130, 24);
                        btn_icarefone.MinHeight = 45;
                        btn_icarefone.Height = 45;
                        btn_icarefone.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        NotifyContent.Margin = new Thickness(250, 58, 130, 124);
                        btn_icarefone.MinHeight = 45;
                        btn_icarefone.Height = 45;
                        btn_icarefone.Visibility = Visibility.Hidden;
                    }

                    if (trustDialog != null)
                    {
                        trustDialog.Close();
                        trustDialog = null;
                    }

                    // This leaves the button enabled with deviceState at NONE or NO_CONNECT, so a
                    // click shows the abnormal-device message unless the scan below adopts a
                    // listed device.
                    tb_FixiTunesLib.ContentTemplate = (DataTemplate)tb_FixiTunesLib.TryFindResource("connectTemplate");
                    btn_fix_iTunes_lib.IsEnabled = true;
                    tb_device.Text = "";

                    // Any exception while walking DeviceList or reading an entry is swallowed, and
                    // the reset state above stays.
                    try
                    {
                        foreach (var i in DeviceManager.GetInstance().DeviceList)
                        {
                            // Only the first normal or untrusted entry is used, and its state
                            // replaces the reported one. For example, a NONE event with one normal
                            // device listed leaves deviceState at NORMAL and shows that device's
                            // name.
                            if (i.State == DeviceState.ENUM_DEVICE_STATE_NORMAL || i.State == DeviceState.ENUM_DEVICE_STATE_NOT_TRUST)
                            {
                                stackPanel1.Visibility = Visibility.Visible;
                                stackPanel2.Visibility = Visibility.Visible;
                                icon_ok.Visibility = Visibility.Hidden;

                                // This hop from a pool thread back to the dispatcher queues the
                                // layout step, so it runs after this callback returns, not inline.
                                Task.Factory.StartNew(() =>
                                {
                                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                    {
                                        if (is_Icarefone_Install())
                                        {
                                            NotifyContent.Margin = new Thickness(250, 80, 130, 24);
                                            btn_icarefone.MinHeight = 45;
                                            btn_icarefone.Height = 45;
                                            btn_icarefone.Visibility = Visibility.Hidden;
                                        }
                                        else
                                        {
                                            NotifyContent.Margin = new Thickness(250, 58, 130, 124);
                                            btn_icarefone.MinHeight = 45;
                                            btn_icarefone.Height = 45;
                                            btn_icarefone.Visibility = Visibility.Hidden;
                                        }
                                    });
                                });

                                deviceState = i.State;
                                tb_device.Text = i.Info.DeviceName;
                                tb_FixiTunesLib.ContentTemplate =
                                    (DataTemplate)tb_FixiTunesLib.TryFindResource("connectTemplate");
                                btn_fix_iTunes_lib.IsEnabled = true;
                                if (trustDialog != null)
                                {
                                    trustDialog.Close();
                                    trustDialog = null;
                                }

                                // Stopping here keeps a later entry in the list from overwriting
                                // the first usable device.
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Usable device reported: apply the same margin rule, show the name carried by the
                // event, and close any trust dialog.
                if (e.State == DeviceState.ENUM_DEVICE_STATE_NORMAL || e.State == DeviceState.ENUM_DEVICE_STATE_NOT_TRUST)
                {
                    stackPanel1.Visibility = Visibility.Visible;
                    stackPanel2.Visibility = Visibility.Visible;
                    icon_ok.Visibility = Visibility.Hidden;
                    if (is_Icarefone_Install())
                    {
                        NotifyContent.Margin = new Thickness(250, 80, 130, 24);
                        btn_icarefone.MinHeight = 45;
                        btn_icarefone.Height = 45;
                        btn_icarefone.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        NotifyContent.Margin = new Thickness(250, 58, 130, 124);
                        btn_icarefone.MinHeight = 45;
                        btn_icarefone.Height = 45;
                        btn_icarefone.Visibility = Visibility.Hidden;
                    }

                    // Only this branch reads e.Info; the other branches take the name from
                    // DeviceList.
                    tb_device.Text = e.Info.DeviceName;
                    tb_FixiTunesLib.ContentTemplate = (DataTemplate)tb_FixiTunesLib.TryFindResource("connectTemplate");
                    btn_fix_iTunes_lib.IsEnabled = true;
                    if (trustDialog != null)
                    {
                        trustDialog.Close();
                        trustDialog = null;
                    }
                }
            });
        }

        /// <summary>
        /// Starts a deep repair. Its progress comes back through RepairStepChangeEvent into
        /// Page_main_RepairStepChanged, which drives the ring and the fix button.
        /// </summary>
        private void link_Deeprepair_Click(object sender, RoutedEventArgs e)
        {
            ItunesRepairHelper.GetInstance().DeepRepair();
        }

        private void btn_icarefone_Click(object sender, RoutedEventArgs e)
        {
            NavigationCommands.GoToPage.Execute("/Pages/page_icarefone.xaml", null);
        }

        /// <summary>
        /// Each call resets the ring, the notify overlay and the OK icon, then looks for a usable
        /// device in the same way as the no-device branch of the mode handler.
        /// </summary>
        private void Frame_main_Loaded(object sender, RoutedEventArgs e)
        {
            ring_FixiTunes.Visibility = Visibility.Collapsed;
            ring_FixiTunes.IsActive = false;
            PART_NotifyContent.Visibility = Visibility.Collapsed;
            ViewModels.ViewModelLocator.GetInstance().InstallComponent.IsNeedInstall();
            icon_ok.Visibility = Visibility.Collapsed;
            try
            {
                // The first normal or untrusted device is adopted, and the method returns. The
                // code after the try runs only when no such device is listed or the scan throws.
                foreach (var i in DeviceManager.GetInstance().DeviceList)
                {
                    if (i.State == DeviceState.ENUM_DEVICE_STATE_NORMAL || i.State == DeviceState.ENUM_DEVICE_STATE_NOT_TRUST)
                    {
                        stackPanel1.Visibility = Visibility.Visible;
                        stackPanel2.Visibility = Visibility.Visible;
                        icon_ok.Visibility = Visibility.Hidden;

                        //页面载入会执行才会执行的程序
                        Task.Factory.StartNew(() =>
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                if (is_Icarefone_Install())
                                {
                                    NotifyContent.Margin = new Thickness(250, 80, 130, 24);
                                    btn_icarefone.MinHeight = 45;
                                    btn_icarefone.Height = 45;
                                    btn_icarefone.Visibility = Visibility.Hidden;
                                }
                                else
                                {
                                    NotifyContent.Margin = new Thickness(250, 58, 130, 124);
                                    btn_icarefone.MinHeight = 45;
                                    btn_icarefone.Height = 45;
                                    btn_icarefone.Visibility = Visibility.Hidden;
                                }
                            });
                        });

                        // Only this path sets deviceState on load. Otherwise the field keeps its
                        // last value, which is NONE on a new page.
                        deviceState = i.State;
                        tb_device.Text = i.Info.DeviceName;
                        tb_FixiTunesLib.ContentTemplate = (DataTemplate)tb_FixiTunesLib.TryFindResource("connectTemplate");
                        btn_fix_iTunes_lib.IsEnabled = true;
                        if (trustDialog != null)
                        {
                            trustDialog.Close();
                            trustDialog = null;
                        }

                        return;
                    }
                }
            }
            catch
            {
            }

            // Fallback with no usable device: the same panels and margin rule, and the status is
            // set to connectTemplate. tb_device and the fix button's enabled state stay as they
            // were.
            stackPanel1.Visibility = Visibility.Visible;
            stackPanel2.Visibility = Visibility.Visible;
            icon_ok.Visibility = Visibility.Hidden;
            if (is_Icarefone_Install())
            {
                NotifyContent.Margin = new Thickness(250, 80, 130, 24);
                btn_icarefone.MinHeight = 45;
                btn_icarefone.Height = 45;
                btn_icarefone.Visibility = Visibility.Hidden;
            }
            else
            {
                NotifyContent.Margin = new Thickness(250, 58, 130, 124);
                btn_icarefone.MinHeight = 45;
                btn_icarefone.Height = 45;
                btn_icarefone.Visibility = Visibility.Hidden;
            }

            tb_FixiTunesLib.ContentTemplate = (DataTemplate)tb_FixiTunesLib.TryFindResource("connectTemplate");
        }

        /// <summary>
        /// The report is started before any state check, so every click is counted, whatever the
        /// device state.
        /// </summary>
        private void btn_fix_iTunes_lib_Click(object sender, RoutedEventArgs e)
        {
            //修复iTunes资料库和删除重复项功能下的点击次数
            Task.Factory.StartNew(() =>
            {
                var uid = "";
                var category = "TunesCare";
                var actionName = "";
                var lable = LanguageHelper.GetInstance().GetString("Category_Feature");
                var action = LanguageHelper.GetInstance().GetString("Action_HomeFixiTunesSync");
                var optLabel = "";
                var optValue = "";
                CWebLogWrapper.GetInstance().GAReport(uid, category, actionName, lable, action, optLabel, optValue);
            });
            // ShowDialog blocks while its nested loop runs queued mode events, so deviceState can
            // change before the checks below. For example, if the device comes back NORMAL while
            // the dialog is open, the mode handler closes it and this click then calls Repair.
            if (deviceState == DeviceState.ENUM_DEVICE_STATE_RECOVERY)
            {
                if (trustDialog == null)
                {
                    trustDialog = new TrustDialog();
                    trustDialog.Owner = Application.Current.MainWindow;
                    trustDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }

                trustDialog.ShowDialog();
                trustDialog = null;
            }

            // These checks read deviceState after any dialog above. A device still in recovery
            // matches neither, so the click ends with no message and no repair.
            if (deviceState == DeviceState.ENUM_DEVICE_STATE_NONE || deviceState == DeviceState.ENUM_DEVICR_STATE_NO_CONNECT)
                MessageDialog.ShowMessageA(LanguageHelper.GetInstance().GetString("Message_iTunes_Device_Abnormal"),
                    Application.Current.MainWindow, MessageDialogType.QuestionWithOKTemplate);
            // Repair reports through RepairStepChangeEvent; the Repairing step disables this
            // button until a success step enables it again.
            if (deviceState == DeviceState.ENUM_DEVICE_STATE_NORMAL || deviceState == DeviceState.ENUM_DEVICE_STATE_NOT_TRUST)
                ItunesRepairHelper.GetInstance().Repair();
        }

        /// <summary>
        /// Not bound in the XAML. It only opens the notify overlay.
        /// </summary>
        private void btn_help_Click(object sender, RoutedEventArgs e)
        {
            PART_NotifyContent.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the overlay that btn_help_Click shows; Frame_main_Loaded also collapses it on each
        /// load.
        /// </summary>
        private void btn_closeiTunesNotifyDialog_Click(object sender, RoutedEventArgs e)
        {
            PART_NotifyContent.Visibility = Visibility.Collapsed;
        }

        //检测iCareFone是否安装
        private bool is_Icarefone_Install()
        {
            // Reads UninstallString under two uninstall keys in HKLM. Returns false only when both
            // reads give the empty string; any other value from either read, null included, gives
            // true. The page calls this on the UI thread each time it lays out the notify panel.
            var icarefoneUninstall = RegistryHelper.GetRegistryData(Registry.LocalMachine,
                @"SoftWare\Microsoft\Windows\CurrentVersion\Uninstall\iCareFone", "UninstallString");
            var makerIcarefoneUninstall = RegistryHelper.GetRegistryData(Registry.LocalMachine,
                @"SoftWare\Microsoft\Windows\CurrentVersion\Uninstall\Peldabex iCareFone", "UninstallString");
            if (icarefoneUninstall == "" && makerIcarefoneUninstall == "")
                return false;
            return true;
        }

        private void btn_repair_iTunes_Click(object sender, RoutedEventArgs e)
        {
            //修复所有iTunes问题的点击次数
            Task.Factory.StartNew(() =>
            {
                var uid = "";
                var category = "TunesCare";
                var actionName = "";
                var lable = LanguageHelper.GetInstance().GetString("Category_Feature");
                var action = LanguageHelper.GetInstance().GetString("Action_HomeFixAlliTunes");
                var optLabel = "";
                var optValue = "";
                CWebLogWrapper.GetInstance().GAReport(uid, category, actionName, lable, action, optLabel, optValue);
            });
            // isRegister is read only once. Registering through the dialog below doesn't navigate
            // on this click, because the second check reuses the same value; a later click reads
            // the status again.
            var isRegister = RegisterHelper.Instance().IsRegsitered();
            // If the prompt returns anything but Yes, the click ends here.
            if (!isRegister)
                if (NotifyRegisterDialog.Show(Application.Current.MainWindow) == MessageBoxResult.Yes)
                    RegisterDialog.ShowRegisterDialog();
            if (isRegister)
            {
                NavigationCommands.GoToPage.Execute("Pages/page_installitunes.xaml", null);
            }
        }
    }
}

/*
 * Starts the WPF application by refusing to run beside another process named VMM, then registering
 * one DataCenter and one SystemManager as singletons in a Unity container. It then loads three
 * display flags from the registry, with the UID flag first seeded from an INI value, and shows the
 * main window modally. The flags live in static fields: getters return them, and setters update
 * the field and write 1 or 0 to the same registry path that startup reads.
 */
using CommonLib;
using Unity;
using Unity.Lifetime;
using System;
using VMM.Model;

namespace VMM
{
    public partial class App {
        #region Unity Container
        private static UnityContainer unityContainer = null;
        /// <summary>
        /// Creates a container on first access if none exists yet; OnStartup later replaces it with
        /// a new one, so registrations made earlier are discarded.
        /// </summary>
        public static UnityContainer UnityContainer {
            get {
                if (unityContainer == null) {
                    unityContainer = new UnityContainer();
                }
                return App.unityContainer;
            }
        }
        #endregion

        #region Event Handler
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            int realProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;

            System.Diagnostics.Process[] proc = System.Diagnostics.Process.GetProcessesByName("VMM");
            
            // The current process is itself in the list, so more than one entry means another VMM
            // is running; the first foreign ID shows the message and ends startup.
            if (proc.Length > 1) {
                for (int i = 0; i < proc.Length; ++i) {
                    if (proc[i].Id != realProcessID) {
                        System.Windows.MessageBox.Show("The program(VMM) is already running..");
                        Shutdown(0);
                        return;
                    }
                }
            }

            unityContainer = new UnityContainer();
            IDataCenter dataCenter = new DataCenter();
            ISystemManager systemManager = new SystemManager();

            unityContainer.RegisterInstance<IDataCenter>(dataCenter, new ContainerControlledLifetimeManager());
            unityContainer.RegisterInstance<ISystemManager>(systemManager, new ContainerControlledLifetimeManager());

            int useVal = 0;
            // The flag is taken from useVal, not from this return value, which is overwritten just
            // below.
            useDeviceName = CommUtil.GetRegValue("SVM(VMM)\\UseDeviceName", ref useVal, 0);
            if (useVal == 1) {
                useDeviceName = true;
            } else {
                useDeviceName = false;
            }

            // Convert.ToBoolean gives false for null and throws on text other than true or false;
            // the result becomes the fallback for the registry read.
            string useUIDVal = INI_VALUE.GetIniValue("UseUID");
            useUID = Convert.ToBoolean(useUIDVal);
            int useUIDRegVal = useUID ? 1 : 0;
            CommUtil.GetRegValue("SVM(VMM)\\UseUID", ref useUIDRegVal, useUID ? 1 : 0);
            // Only exactly 1 counts as on, so a stored 2 turns the flag off.
            useUID = (useUIDRegVal == 1);

            int useStickVal = 0;
            useStickyWindow = CommUtil.GetRegValue("SVM(VMM)\\UseStickyWindow", ref useStickVal, 0);
            if (useStickVal == 1) {
                useStickyWindow = true;
            } else {
                useStickyWindow = false;
            }
            
            
            MainWindow wnd = new MainWindow();
            // ShowDialog blocks OnStartup until the window closes; a window already closed in its
            // constructor is not shown.
            if(!wnd.IsClosed) wnd.ShowDialog();
        }
        #endregion

        private static bool useDeviceName = false;
        /// <summary>
        /// Updates the in-memory flag first, then persists 1 for true and 0 for false, which
        /// startup reads back on the next run.
        /// </summary>
        public static void SetUseDeviceName(bool bUse) {
            useDeviceName = bUse;
            int iUseVal = 0;
            if (bUse) {
                iUseVal = 1;
            }

            CommUtil.SetRegValue("SVM(VMM)\\UseDeviceName", iUseVal);
        }

        public static bool GetUseDeviceName() {
            return useDeviceName;
        }

        private static bool useUID = false;
        public static void SetUseUID(bool bUse) {
            useUID = bUse;
            int iUseVal = 0;
            if (bUse) {
                iUseVal = 1;
            }

            CommUtil.SetRegValue("SVM(VMM)\\UseUID", iUseVal);
        }

        public static bool GetUseUID() {
            return useUID;
        }

        private static bool useStickyWindow = false;
        public static bool GetUseStickyWindow() {
            return useStickyWindow;
        }

        public static void SetUseStickyWindow(bool bUse) {
            useStickyWindow = bUse;
            int iUseVal = 0;
            if (bUse) {
                iUseVal = 1;
            }

            CommUtil.SetRegValue("SVM(VMM)\\UseStickyWindow", iUseVal);
        }
    }
}

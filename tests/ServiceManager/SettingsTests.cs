using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests.ServiceManager
{
    [Collection("SVM")]
    public class SettingsTests
    {
        /// <summary>VMG and VMD installed in the test folder, each with its settings.</summary>
        private static void Installed(Svm svm)
        {
            Svm.SetReg(Svm.VmgKey, "Path", svm.Dir);
            File.WriteAllText(Path.Combine(svm.Dir, "Vmgconfig.ini"),
                "[COMMON]\r\nSM_ADDRESS=127.0.0.2\r\nSM_PORT=9999\r\nUSE_VMG_ALIVE_CHECK=on\r\nVMGNIC=Any Address\r\n");
            Svm.SetReg(Svm.VmdKey, "Path", svm.Dir);
            Svm.SetReg(Svm.VmdKey, "SMAddress", "127.0.0.3");
            Svm.SetReg(Svm.VmdKey, "SMPort", 9998);
            Svm.SetReg(Svm.VmdKey, "durationVMDAliveCheck", "20");
            Svm.SetReg(Svm.VmdKey, "useVMDAliveCheck", "on");
            Svm.SetReg(Svm.VmdKey, "VMDNIC", "Any Address");
        }

        private static Control C(object form, string name) { return Svm.Field<Control>(form, name); }

        private static void Close(Form form)
        {
            FileSystemWatcher watcher = Svm.Field<FileSystemWatcher>(form, "IniFileWatcher");
            if (watcher != null) watcher.Dispose();
            form.Dispose();
        }

        [Fact]
        public void VmgVmdAndUpdateTabsLoadTheirSettingsAndApplySavesThem()
        {
            using (Svm svm = new Svm())
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Installed(svm);
                Form form = (Form)Svm.New("MainApp");
                try
                {
                    Assert.Equal("127.0.0.2", C(form, "textBoxVmgSMAddress").Text);
                    Assert.Equal("9999", C(form, "textBoxVmgSMPort").Text);
                    Assert.Equal("127.0.0.3", C(form, "textBoxVmdSMAddress").Text);
                    Assert.Equal("9998", C(form, "textBoxVmdSMPort").Text);
                    Assert.Equal("20", C(form, "textBox_VMDAliveCheckDuration").Text);
                    Assert.Equal("127.0.0.1", C(form, "textBox_UpdateServerAddress").Text);
                    Assert.Equal("8080", C(form, "textBox_UpdateServerPort").Text);

                    C(form, "textBoxVmgSMAddress").Text = "127.0.0.5";
                    C(form, "textBoxVmgSMPort").Text = "7001";
                    C(form, "textBoxVmdSMAddress").Text = "127.0.0.4";
                    C(form, "textBoxVmdSMPort").Text = "7000";
                    C(form, "textBox_VMDAliveCheckDuration").Text = "30";
                    Svm.Field<RadioButton>(form, "radioButton_VMDCheckerDisable").Checked = true;
                    C(form, "textBox_UpdateServerAddress").Text = "127.0.0.6";
                    Svm.Field<CheckBox>(form, "checkBoxUse").Checked = true;
                    Svm.Field<RadioButton>(form, "radioButtonCycle4").Checked = true;
                    Svm.Call(form, "buttonApply_Click", null, EventArgs.Empty);

                    Assert.Equal("127.0.0.5", svm.Ini("Vmgconfig.ini", "COMMON", "SM_ADDRESS"));
                    Assert.Equal("7001", svm.Ini("Vmgconfig.ini", "COMMON", "SM_PORT"));
                    Assert.Equal("127.0.0.4", Svm.GetReg(Svm.VmdKey, "SMAddress"));
                    Assert.Equal(7000, Svm.GetReg(Svm.VmdKey, "SMPort"));
                    Assert.Equal("30", Svm.GetReg(Svm.VmdKey, "durationVMDAliveCheck"));
                    Assert.Equal("off", Svm.GetReg(Svm.VmdKey, "useVMDAliveCheck"));
                    Assert.Equal("127.0.0.6", svm.Ini("Config/MSInfo.ini", "Update", "ServerIP"));
                    Assert.Equal("Y", svm.Ini("Config/MSInfo.ini", "Update", "AutoCheck"));
                    Assert.Equal("4", svm.Ini("Config/MSInfo.ini", "Update", "CheckCycle"));
                    Assert.False(Svm.Field<Button>(form, "buttonApply").Enabled);
                    Assert.Contains("VMD will be restarted because SM Address or Port changed.", boxes.Shown);
                }
                finally { Close(form); }
            }
        }

        [Fact]
        public void VmdAndVmgTabsRefuseTheLoopbackSmAddressAndAnEmptyPort()
        {
            using (Svm svm = new Svm())
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Installed(svm);
                Form form = (Form)Svm.New("MainApp");
                try
                {
                    C(form, "textBoxVmdSMAddress").Text = "127.0.0.1";
                    Assert.False((bool)Svm.Call(form, "SaveVMDInformation"));
                    C(form, "textBoxVmdSMAddress").Text = "127.0.0.4";
                    C(form, "textBoxVmdSMPort").Text = "";
                    Assert.False((bool)Svm.Call(form, "SaveVMDInformation"));

                    C(form, "textBoxVmgSMAddress").Text = "127.0.0.1";
                    Assert.False((bool)Svm.Call(form, "SaveVMGInformation"));
                    C(form, "textBoxVmgSMAddress").Text = "127.0.0.5";
                    C(form, "textBoxVmgSMPort").Text = "";
                    Assert.False((bool)Svm.Call(form, "SaveVMGInformation"));

                    Assert.Equal(new[] { "Local IP(127.0.0.1) cannot be assigned", "Invalid port!!",
                                         "Local IP(127.0.0.1) cannot be assigned", "Invalid port!!" }, boxes.Shown);
                    Assert.Equal("127.0.0.3", Svm.GetReg(Svm.VmdKey, "SMAddress"));
                    Assert.Equal(9998, Svm.GetReg(Svm.VmdKey, "SMPort"));
                    Assert.Equal("127.0.0.2", svm.Ini("Vmgconfig.ini", "COMMON", "SM_ADDRESS"));
                    Assert.Equal("9999", svm.Ini("Vmgconfig.ini", "COMMON", "SM_PORT"));
                }
                finally { Close(form); }
            }
        }

        [Fact]
        public void WithNothingInstalledTheUpdateTabStaysAndALetterInAPortBoxEnablesApply()
        {
            using (Svm svm = new Svm())
            {
                Form form = (Form)Svm.New("MainApp");
                try
                {
                    TabControl tabs = Svm.Field<TabControl>(form, "tabControlSetting");
                    Assert.Equal(new[] { "Update", "About" }, System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<TabPage>(tabs.TabPages), p => p.Text));
                }
                finally { Close(form); }

                Installed(svm);
                form = (Form)Svm.New("MainApp");
                try
                {
                    C(form, "textBoxVmdSMPort").Text = "99a";
                    // Pasted: the VMG boxes' key filter does not see it.
                    C(form, "textBoxVmgSMPort").Text = "99a";
                    C(form, "textBox_VMGAliveCheckDuration").Text = "1a";
                    Assert.True(Svm.Field<Button>(form, "buttonApply").Enabled);
                }
                finally { Close(form); }
            }
        }

        [Fact]
        public void MappingUidAndPromotionSetToFalseStayFalseWhenTheFileIsReadAgain()
        {
            using (Svm svm = new Svm())
            {
                File.WriteAllText(Path.Combine(svm.Dir, "Vmgconfig.ini"), "[COMMON]\r\nSM_PORT=9999\r\n");
                Svm.SetStatic("INI_VALUE", "path", svm.Dir);
                Svm.CallStatic("INI_VALUE", "SetIniValue", "USE_MAPPING_UID", "False");
                Svm.CallStatic("INI_VALUE", "SetIniValue", "IS_PROMOTION", "False");
                Svm.CallStatic("INI_VALUE", "ReadIniConfig");

                Type ini = Svm.Asm.GetType("ServiceManager.INI_VALUE");
                Assert.False((bool)ini.GetField("USE_MAPPING_UID").GetValue(null));
                Assert.False((bool)ini.GetField("IS_PROMOTION").GetValue(null));
            }
        }

        [Fact]
        public void VmgSettingsAreReloadedWhenTheirFileIsWrittenAndNotWhenTheProgramReadsIt()
        {
            using (Svm svm = new Svm())
            {
                Installed(svm);
                Form form = (Form)Svm.New("MainApp");
                try
                {
                    int fired = 0;
                    Svm.Field<FileSystemWatcher>(form, "IniFileWatcher").Changed += (s, e) => Interlocked.Increment(ref fired);
                    Thread.Sleep(1000);
                    Assert.Equal(0, fired);

                    File.WriteAllText(Path.Combine(svm.Dir, "Vmgconfig.ini"), "[COMMON]\r\nSM_ADDRESS=127.0.0.2\r\nSM_PORT=7002\r\n");
                    System.Reflection.FieldInfo port = Svm.Asm.GetType("ServiceManager.INI_VALUE").GetField("SM_PORT");
                    Assert.True(Svm.Until(() => (int)port.GetValue(null) == 7002, 5000));
                }
                finally { Close(form); }
            }
        }
    }
}

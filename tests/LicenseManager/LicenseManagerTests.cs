using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using global::LicenseManager;
using global::LicenseManager.Page;
using LicenseServer;
using LMLangLib;
using Xunit;

namespace Tests.LicenseManager
{
    [Collection("LicenseManager")]
    public class LicenseManagerTests
    {
        // The runner loads a shadow copy of the program; the shipped LMConfig.ini goes beside that
        // copy, as it stands beside the program.
        static LicenseManagerTests()
        {
            string ini = Path.Combine(Path.GetDirectoryName(typeof(LicenseManagerForm).Assembly.Location), "LMConfig.ini");
            if (!File.Exists(ini))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LMConfig.ini"), ini);
        }

        private static string Text(int id)
        {
            return SystemControl.GetText((StringID)id);
        }

        private static FormHarness OpenAt(StartArgument_Page page)
        {
            var h = new FormHarness();
            h.Start(() => new LicenseManagerForm(page, StartArgument_TargetApplication.APP_NONE));
            // Load warned that the dongle driver is missing; the form opened after it.
            Assert.Contains(SystemControl.GetText(StringID.WARNING_HASP_DRIVER_VERSION), h.Messages);
            return h;
        }

        private static T Page<T>(FormHarness h, string field) where T : class
        {
            return (T)FormHarness.Field(h.Form, field);
        }

        [Fact]
        public void ProgramMainOpensTheFormWithItsTabsOnTheStartPageGiven()
        {
            using (var h = new FormHarness())
            {
                var main = typeof(LicenseManagerForm).Assembly.EntryPoint;
                h.StartThread(() => main.Invoke(null, new object[] { new[] { "/s", "3" } }));
                h.WaitForMessage(m => m == SystemControl.GetText(StringID.WARNING_HASP_DRIVER_VERSION));
                FormHarness.WaitUntil(() => Application.OpenForms.OfType<LicenseManagerForm>().Any(f => f.IsHandleCreated && f.Visible), "the License Manager form");
                h.Form = Application.OpenForms.OfType<LicenseManagerForm>().First(f => f.IsHandleCreated && f.Visible);

                var tabs = h.Get(() => h.Form.Controls.OfType<TabControl>().Single());
                Assert.Equal(new[] { "Online SW Activation", "Offline SW Activation", "Remove SW License", "Transfer SW License", "HW Dongle Activation" },
                             h.Get(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                Assert.Equal("tabPage_MoveLicense", h.Get(() => tabs.SelectedTab.Name));
                Assert.Equal("CALDAVIO License Manager (v1.60)", h.Get(() => h.Form.Text));
            }
        }

        [Theory]
        [InlineData(35)]
        [InlineData(37)]
        public void OnlineActivationStopsAKeyOfWrongLengthBeforeTheServer(int length)
        {
            using (var server = new RefusingLicenseServer())
            using (var h = OpenAt(StartArgument_Page.TabPage_OnlineCertification))
            {
                var page = Page<TabPage_OnlineCertification>(h, "page_OnlineCertification");
                var key = (TextBox)FormHarness.Field(page, "tbSWKey");
                var button = (Button)FormHarness.Field(page, "Btn_Activation");
                h.Do(() => { key.Text = new string('A', length); button.PerformClick(); });

                h.WaitForMessage(m => m == Text(304));
                FormHarness.WaitUntil(() => h.Get(() => button.Enabled), "the button back");
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void OnlineActivationSendsA36CharacterKeyToTheServerWhichRefusesIt()
        {
            string productKey = "12345678-ABCD-EF01-2345-6789ABCDEF01";
            using (var server = new RefusingLicenseServer())
            using (var h = OpenAt(StartArgument_Page.TabPage_OnlineCertification))
            {
                var page = Page<TabPage_OnlineCertification>(h, "page_OnlineCertification");
                var key = (TextBox)FormHarness.Field(page, "tbSWKey");
                var button = (Button)FormHarness.Field(page, "Btn_Activation");
                h.Do(() => { key.Text = productKey; button.PerformClick(); });

                h.WaitForMessage(m => m == Text(255) + "\r\nError Code = HttpWebException code : Forbidden");
                Assert.Equal("POST /ems/v70/ws/loginByProductKey.ws productKey=" + productKey, server.Requests.Single());
            }
        }

        [Fact]
        public void TransferPageCollectingTheIdFileEndsInTheCodesErrorWithNoDongle()
        {
            string idFile = Path.Combine(Path.GetTempPath(), "lm_" + Guid.NewGuid().ToString("N") + ".id");
            using (var h = OpenAt(StartArgument_Page.TabPage_MoveLicense))
            {
                var page = Page<TabPage_MoveLicense>(h, "page_MoveLicense");
                var path = (TextBox)FormHarness.Field(page, "tbIDFilePath1");
                var button = (Button)FormHarness.Field(page, "button_GenerateIDFile");
                h.Do(() => { path.Text = idFile; button.PerformClick(); });

                h.WaitForMessage(m => m == Text(514) + "HaspNotFound");
                FormHarness.WaitUntil(() => !page.IsActivating(), "the worker to end");
                Assert.False(File.Exists(idFile));
            }
        }

        [Fact]
        public void TransferPageGeneratingATransferFileFindsNoLicenceToTransferWithNoDongle()
        {
            string idFile = Path.GetTempFileName();
            string h2hFile = idFile + ".h2h";
            File.WriteAllText(idFile, "<location><hostname>RECIPIENT</hostname></location>");
            try
            {
                using (var h = OpenAt(StartArgument_Page.TabPage_MoveLicense))
                {
                    var page = Page<TabPage_MoveLicense>(h, "page_MoveLicense");
                    var button = (Button)FormHarness.Field(page, "btGenerateTransferSL");
                    h.Do(() =>
                    {
                        ((TextBox)FormHarness.Field(page, "tbIDFilePath2")).Text = idFile;
                        ((TextBox)FormHarness.Field(page, "tbH2HFilePath1")).Text = h2hFile;
                        button.PerformClick();
                    });

                    h.WaitForMessage(m => m == Text(519));
                    FormHarness.WaitUntil(() => h.Get(() => button.Enabled), "the button back");
                    Assert.False(File.Exists(h2hFile));
                }
            }
            finally
            {
                File.Delete(idFile);
            }
        }

        [Fact]
        public void TransferPageApplyingALicenceFileEndsInTheCodesErrorWithNoDongle()
        {
            string licence = Path.GetTempFileName();
            File.WriteAllText(licence, "<?xml version=\"1.0\"?><hasp_info><h2h>data</h2h></hasp_info>");
            try
            {
                using (var h = OpenAt(StartArgument_Page.TabPage_MoveLicense))
                {
                    var page = Page<TabPage_MoveLicense>(h, "page_MoveLicense");
                    var button = (Button)FormHarness.Field(page, "btUpdateSWLicese");
                    h.Do(() => ((TextBox)FormHarness.Field(page, "tbH2HFilePath2")).Text = licence);
                    FormHarness.WaitUntil(() => h.Get(() => button.Enabled), "the checked file to enable Apply");
                    h.Do(() => button.PerformClick());

                    h.WaitForMessage(m => m == Text(528) + "\r\n" + Text(251) + " = HaspNotFound\r\n" + Text(529));
                    FormHarness.WaitUntil(() => !page.IsActivating(), "the worker to end");
                }
            }
            finally
            {
                File.Delete(licence);
            }
        }

        [Fact]
        public void TransferPageKeepsApplyOffForALicenceFileThatIsNotXml()
        {
            string licence = Path.GetTempFileName();
            File.WriteAllText(licence, "not a licence file");
            try
            {
                using (var h = OpenAt(StartArgument_Page.TabPage_MoveLicense))
                {
                    var page = Page<TabPage_MoveLicense>(h, "page_MoveLicense");
                    var button = (Button)FormHarness.Field(page, "btUpdateSWLicese");
                    Assert.False(h.Get(() => { ((TextBox)FormHarness.Field(page, "tbH2HFilePath2")).Text = licence; return button.Enabled; }));
                }
            }
            finally
            {
                File.Delete(licence);
            }
        }

        [Theory]
        [InlineData("<?xml version=\"1.0\"?><hasp_info><h2h>data</h2h></hasp_info>", true)]
        [InlineData("not a licence file", false)]
        [InlineData("<?xml version=\"1.0\"?><hasp_info><h2h>data</h2h>", false)]
        public void ValidateXmlDocAcceptsOnlyAWholeXmlFile(string content, bool valid)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, content);
            try
            {
                Assert.Equal(valid, global::LicenseManager.ZenleNor.RSConfig.ValidateXmlDoc(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void HardwareCheckFindsNoDongleAndSaysSo()
        {
            using (var h = OpenAt(StartArgument_Page.TabPage_HWCertification))
            {
                var page = Page<TabPage_HWCertification>(h, "page_HWCertification");
                var check = (Button)FormHarness.Field(page, "btCheck");
                h.Do(() => check.PerformClick());

                h.WaitForMessage(m => m == Text(603) + "\r\n" + Text(604));
                Assert.False(h.Get(() => ((Button)FormHarness.Field(page, "Btn_Activation")).Enabled));
            }
        }
    }
}

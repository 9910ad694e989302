/*
 * Drives the licence monitor window, its number-entry dialog and the monitor interface class
 * through their controls and public members. Each test writes small XML files into one temp
 * directory for the run and stores their paths as registry values before building the main window,
 * which reads those settings. Dialog tests open the dialog modally and run their checks from its
 * Shown handler, because ShowDialog blocks until the form closes. Controls are found by name and
 * buttons are driven with PerformClick, so renaming a control breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TeltaRex;
using Xunit;

namespace TeltaRex.Tests
{
    public class LicMonitorTests
    {
        const string sRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\GARTENIA\LanmeVia";
        const string sSN = "AB1Z-CDEF-GHIJ-KLMR";
        /// <summary>
        /// Static, so every test in the class shares one directory; the GUID in "N" format makes it
        /// unique per run, and the first test expects the library's path to equal it.
        /// </summary>
        static readonly string sDir = Path.Combine(Path.GetTempPath(), "LicMonitorTests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A static constructor runs before the class's first instance or static member is used, so
        /// the variable is set before any test touches the registry.
        /// </summary>
        static LicMonitorTests()
        {
            // read once by Mono, at the first look into HKEY_LOCAL_MACHINE
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(sDir, "registry"));
        }

        /// <summary>
        /// Creating the directory again is harmless, and the GUID name keeps every file apart, so
        /// tests never overwrite each other's files.
        /// </summary>
        static string NewFile(string sText)
        {
            Directory.CreateDirectory(sDir);
            string sFile = Path.Combine(sDir, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(sFile, sText);
            return sFile;
        }

        /// <summary>
        /// The values must be written before the constructor runs, because the window reads its
        /// settings while it is being built.
        /// </summary>
        static Lic_Monitor StartMain(string sModule, string sCollection, string sLicence)
        {
            Registry.SetValue(sRegKey, "ModuleDefFile", sModule);
            Registry.SetValue(sRegKey, "CollectionDefFile", sCollection);
            Registry.SetValue(sRegKey, "LicenceFile", sLicence);
            return new Lic_Monitor();
        }

        // opens the dialog as the main window does, runs aDo once it is shown, closes it if still open
        static FrmModNummer RunDialog(int iType, string sSNIn, string sANIn, Action<FrmModNummer> aDo)
        {
            // Fresh, existing files give the main window valid settings, and the dialog is built
            // with that window, as the main window does.
            Lic_Monitor oMain = StartMain(NewFile("<M/>"), NewFile("<C/>"), NewFile("<L/>"));
            FrmModNummer oFrm = new FrmModNummer(oMain);
            oFrm.iType = iType;
            oFrm.sSN = sSNIn;
            oFrm.sAN = sANIn;
            // Closing after aDo lets ShowDialog return even when a refused entry leaves the dialog
            // open.
            oFrm.Shown += (o, e) => { aDo(oFrm); if (oFrm.Visible) { oFrm.Close(); } };
            oFrm.ShowDialog();
            // Returned after closing, so callers can read iRetCode, sSN and sAN.
            return oFrm;
        }

        static Control Box(Form oFrm, string sName)
        {
            // Searches only the form's direct children; an unknown name yields null and the caller
            // then fails.
            return oFrm.Controls[sName];
        }

        static void Fill(Form oFrm, string sNr)
        {
            // Needs exactly four parts: "1234-5678-9ABC-DEFG" fills TBSN1 to TBSN4 with "1234",
            // "5678", "9ABC", "DEFG"; fewer parts throw.
            string[] sPart = sNr.Split('-');
            for (int i = 0; i < 4; i++) { Box(oFrm, "TBSN" + (i + 1)).Text = sPart[i]; }
        }

        static void Click(Form oFrm, string sName)
        {
            ((Button)Box(oFrm, sName)).PerformClick();
        }

        [Fact]
        public void Start_HandsTheSettingsToTheLibrary_AndEachButtonOpensItsDialog()
        {
            string sModule = NewFile("<M/>"), sCollection = NewFile("<C/>"), sLicence = NewFile("<L/>");
            Lic_Monitor oMain = StartMain(sModule, sCollection, sLicence);
            string sPath = "", sLic = "", sColl = "", sMod = "", sExe = "", sTitles = "";

            oMain.oIFMonitor.GetLicFiles(ref sPath, ref sLic, ref sColl, ref sMod, ref sExe);
            Assert.Equal(new[] { sDir, sLicence, sCollection, sModule }, new[] { sPath, sLic, sColl, sMod });

            oMain.Show();
            // This Windows Forms timer ticks on the UI thread, so while each button's modal dialog
            // blocks Click, ticks arrive through the dialog's message loop, record its title and
            // press ButExit to let the loop go on.
            Timer oTimer = new Timer { Interval = 50 };
            oTimer.Tick += (o, e) =>
            {
                FrmModNummer oFrm = Application.OpenForms.OfType<FrmModNummer>().FirstOrDefault(f => f.Visible);
                if (oFrm != null) { sTitles += oFrm.Text + "|"; Click(oFrm, "ButExit"); }
            };
            oTimer.Start();
            foreach (string sBut in new[] { "ButSN", "ButAN", "ButFN" }) { Click(oMain, sBut); }
            oTimer.Stop();

            // The titles in this order show that each button opened its own dialog, one after
            // another.
            Assert.Equal("Eingabe Seriennummer|Eingabe Anforderungsnummer|Eingabe Freischaltnummer|", sTitles);
            Assert.StartsWith("Rückgabe: 0", oMain.Controls["LStatus"].Text);
            oMain.Close();
        }

        [Fact]
        public void Start_SettingNamingNoFile_StillStarts_AndTheLibraryGetsNoFiles()
        {
            string sLicence = NewFile("<L/>");
            // This module file is never created.
            Lic_Monitor oMain = StartMain(Path.Combine(sDir, "fehlt.xml"), NewFile("<C/>"), sLicence);
            string sPath = "", sLic = "", sColl = "", sMod = "", sExe = "";

            oMain.oIFMonitor.GetLicFiles(ref sPath, ref sLic, ref sColl, ref sMod, ref sExe);
            // Even though the licence file exists, neither the data saver nor the library gets it.
            Assert.Equal("", oMain.oDatasaver.sLicenceFile);
            Assert.NotEqual(sLicence, sLic);
        }

        [Fact]
        public void SerialNumber_PastedSplitSpelledRefused_AndApplyCloses()
        {
            string sTip = "";
            FrmModNummer oFrm = RunDialog(1, "", "", f =>
            {
                Assert.Equal("Eingabe Seriennummer", f.Text);
                // All characters typed into the first box without hyphens; the test expects them
                // spread over the four boxes.
                Box(f, "TBSN1").Text = sSN.Replace("-", "");
                Assert.Equal("KLMR", Box(f, "TBSN4").Text);
                // Read by reflection from the private field MyToolTip, so renaming that field
                // breaks the test.
                sTip = ((ToolTip)typeof(FrmModNummer).GetField("MyToolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).GetToolTip(Box(f, "TBSN1"));
                Assert.Equal("Die Seriennummer ist fehlerhaft", Box(f, "LMeld").Text);
                Click(f, "ButApplay");
                // For type 1, Apply closes the dialog even though the number was refused.
                Assert.False(f.Visible);
            });
            Assert.Equal("Anton Berta Eins Zacharias", sTip);
            Assert.True(oFrm.iRetCode < 1);
            Assert.Equal("", oFrm.sSN + oFrm.sAN);
        }

        [Fact]
        public void KeyFilter_RaisesLowerCase_DropsNtoQ()
        {
            RunDialog(1, "", "", f =>
            {
                // OnKeyPress is protected, so it is called by reflection; it raises KeyPress, the
                // dialog's filter may change KeyChar, and '\0' means the key was dropped.
                MethodInfo oKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var oKey in new[] { Tuple.Create('a', 'A'), Tuple.Create('7', '7'), Tuple.Create('n', '\0'), Tuple.Create('Q', '\0') })
                {
                    KeyPressEventArgs oArgs = new KeyPressEventArgs(oKey.Item1);
                    oKeyPress.Invoke(Box(f, "TBSN2"), new object[] { oArgs });
                    Assert.Equal(oKey.Item2, oArgs.KeyChar);
                }
            });
        }

        [Fact]
        public void RequestNumber_NewNumberAndApplyRefused_DialogStaysOpen()
        {
            FrmModNummer oFrm = RunDialog(2, sSN, "", f =>
            {
                Assert.Equal("Eingabe Anforderungsnummer", f.Text);
                Assert.True(Box(f, "ButNewNumber").Visible);
                // The new-number button must clear the boxes before they are filled again.
                Click(f, "ButNewNumber");
                Assert.Equal("", Box(f, "TBSN1").Text);
                Fill(f, "1234-5678-9ABC-DEFG");
                Click(f, "ButApplay");
                // A refused request number keeps the dialog open; RunDialog then closes it.
                Assert.True(f.Visible);
                Assert.Contains("abgelehnt", Box(f, "LMeld").Text);
            });
            Assert.True(oFrm.iRetCode < 1);
            Assert.Equal("", oFrm.sAN);
        }

        [Fact]
        public void ActivationNumber_RefusedAtTheSerialNumberCheck()
        {
            FrmModNummer oFrm = RunDialog(3, sSN, "1234-5678-9ABC-DEFG", f =>
            {
                Assert.Equal("Eingabe Freischaltnummer", f.Text);
                Fill(f, "1234-5678-9ABC-DEFG");
                Click(f, "ButApplay");
                Assert.Equal("ungültige Seriennummer", Box(f, "LMeld").Text);
            });
            // With a serial number given the code is -2, while the next test expects -1 when it is
            // empty, though both show the same message.
            Assert.Equal(-2, oFrm.iRetCode);
        }

        [Fact]
        public void ActivationNumber_WithoutSerialOrRequestNumber()
        {
            string sMeld = "";
            FrmModNummer oFrm = RunDialog(3, "", "1234-5678-9ABC-DEFG", f => { Click(f, "ButApplay"); sMeld = Box(f, "LMeld").Text; });
            Assert.Equal("ungültige Seriennummer", sMeld);
            Assert.Equal(-1, oFrm.iRetCode);

            RunDialog(3, sSN, "", f => { Click(f, "ButApplay"); sMeld = Box(f, "LMeld").Text; });
            Assert.Equal("ungültige Anforderungsnummer", sMeld);
        }

        [Fact]
        public void Interface_FilesAndData()
        {
            // Used directly, without the window or registry settings.
            MainIFMonitor oIF = new MainIFMonitor();
            string sLicence = NewFile("<Licence>1</Licence>"), sCopy = Path.Combine(sDir, "copy.xml");
            string sPath = "", sLic = "", sColl = "", sMod = "", sExe = "", sText = "", sMeld = "";

            Assert.Equal(1, oIF.SetLicFiles(sLicence, NewFile("<C/>"), NewFile("<M/>")));
            oIF.GetLicFiles(ref sPath, ref sLic, ref sColl, ref sMod, ref sExe);
            Assert.Equal(sLicence, sLic);
            // 20 is the length of "<Licence>1</Licence>": 9 + 1 + 10 characters.
            Assert.Equal(20, oIF.GetLicencData(ref sText));
            Assert.Equal("<Licence>1</Licence>", sText);
            Assert.Equal(1, oIF.Lic_SaveFile(sCopy, ref sMeld));
            Assert.Equal(sText, File.ReadAllText(sCopy));
        }

        [Fact]
        public void Interface_LicenceNumbersRefused()
        {
            MainIFMonitor oIF = new MainIFMonitor();
            string sMeld = "", sError = "";
            int iErrNr = 0;

            // A refused check also stores its message, so Get_Error later returns the same text.
            Assert.True(oIF.FN_CheckToRNSN("1234-5678-9ABC-DEFG", "1234-5678-9ABC-DEFG", sSN, ref sMeld) < 0);
            Assert.NotEqual("", sMeld);
            oIF.Get_Error(ref iErrNr, ref sError);
            Assert.Equal(sMeld, sError);
            Assert.Equal(-1, oIF.SNCheck(""));
        }
    }
}

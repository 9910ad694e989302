/*
 * Reads three file paths from registry values under sRegKey when constructed and checks that each
 * file exists. It then hands the paths to the main dialog's interface monitor and initialises its
 * environment. ReadSettings runs first, so the monitor receives whatever paths it managed to fill.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace TeltaRex
{
    public class Datasaver
    {
        public Lic_Monitor oMainDlg;

        public string sAppPath = "";
        public string sRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\GARTENIA\LanmeVia";
        public string sRegName = "Settings";
        public string sSettingsFile = @"C:\GARTENIA\Settings\LicSettings.xml";
        public string sModuleDefFile = "";
        public string sCollectionDefFile = "";
        /// <summary>
        /// Filled by ReadSettings; the serial-number form later reads this path to insert a serial
        /// number into the licence file.
        /// </summary>
        public string sLicenceFile = "";

        /// <summary>
        /// The parent must be a Lic_Monitor whose oIFMonitor is already set, because both the cast
        /// and the two monitor calls below depend on it.
        /// </summary>
        public Datasaver(object oparent)
        {
            int i = 0;

            oMainDlg = (Lic_Monitor)oparent;
            string sMeld = "";

            i = ReadSettings(out sMeld);

            i = oMainDlg.oIFMonitor.SetLicFiles(sLicenceFile,sCollectionDefFile,sModuleDefFile);
            if (i >= 0)
            {
                i = 1;
            }

            i = oMainDlg.oIFMonitor.InitDLLEnviroment();
            i = 0;
        }

        ~Datasaver()
        {
        }

        /// <summary>
        /// Checks the three values in a fixed order and stops at the first missing file, so a
        /// missing module file leaves the other two paths empty. Returns 1 when all three exist and
        /// -1 otherwise; sMeld names the first missing file only on failure.
        /// </summary>
        private int ReadSettings(out string sMeld)
        {
            int iret = 0;
            string sMeld1 = "";

            sMeld = "";
            try
            {
                sAppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            }
            catch (Exception ex)
            {
                sMeld1 = ex.Message;
            }

            // A missing key or value yields an empty path, which File.Exists then rejects.
            sModuleDefFile = Convert.ToString(Registry.GetValue(sRegKey,"ModuleDefFile", ""));
            if (!File.Exists(sModuleDefFile))
            {
                iret = -1;
                sMeld1 = "No ModuleDefFile";
            }
            else
            {
                sCollectionDefFile = Convert.ToString(Registry.GetValue(sRegKey, "CollectionDefFile", ""));
                if (!File.Exists(sCollectionDefFile))
                {
                    iret = -1;
                    sMeld1 = "No CollectionDefFile"; 
                }
                else
                {
                    sLicenceFile = Convert.ToString(Registry.GetValue(sRegKey, "LicenceFile", ""));
                    if (!File.Exists(sLicenceFile))
                    {
                        iret = -1;
                        sMeld1 = "No LicenceFile";
                    }
                    else
                    {
                        iret = 1;
                    }
                }
            }
            
            if (iret < 0)
            {
                sMeld = sMeld1;
            }

            return iret;
        }

        private int readModule()
        {
            int iRet = 0;
                        
                if (!File.Exists(sModuleDefFile))
                {
                    iRet = -1;
                }
                else
                {
                    iRet = 1;
                }
            return iRet;
        }
    }
}

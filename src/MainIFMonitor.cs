/*
 * Wraps a native licence library behind string-based instance methods, and separately gathers the
 * machine's network adapter addresses. Each wrapper copies its string arguments into unmanaged
 * ANSI buffers with Marshal.StringToHGlobalAnsi and calls the matching DllImport declaration. It
 * then copies any returned ANSI pointer into a managed string before releasing the buffers with
 * Marshal.FreeHGlobal. Native integer results go straight back to the caller, except in the three
 * data getters, which turn a result of 1 into the length of the returned text. The class keeps no
 * licence state of its own; whatever the library holds is reached only through these calls.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace TeltaRex
{
    /// <summary>
    /// No instance method reads an instance field, so every instance behaves the same, and the
    /// static DllImport declarations can also be called directly.
    /// </summary>
    public class MainIFMonitor
    {
        private string sVersion = "1.0.0.0";
        private int MAX_PATH = 2048;

        #region default Funktionen
        #region Public Properties Funktions

        /**
		 * @Comment:  replys the physical addresses of the network interfaces, separated by '|'
		 */
        public string GetSystemMac()
        {
            // Detect MAC normally.
            string sMac = "";
            string sMacTmp = "";
            // Every adapter the operating system reports is examined whatever its state, and kept
            // addresses appear in the order GetAllNetworkInterfaces returns them.
            foreach (NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                // PhysicalAddress.ToString gives the bytes as uppercase hex with no separators,
                // e.g. "A1B2C3D4E5F6", and an empty string for an adapter without an address.
                sMacTmp = ni.GetPhysicalAddress().ToString();
                // Both filters are substring matches anywhere in the text, not prefix checks. For
                // example, "0A1B2C005D6E" is skipped because "005" starts at position 6.
                if (sMacTmp.IndexOf("005") >= 0) { continue; }
                // Any address containing four zero digits in a row is dropped in the same way,
                // e.g. "A10000B2C3D4".
                if (sMacTmp.IndexOf("0000") >= 0) { continue; }
                // A pipe is added only between two non-empty entries, so empty addresses add
                // neither text nor stray separators. Two kept adapters give
                // "A1B2C3D4E5F6|112233445566".
                if (sMac.Length > 0 && sMacTmp.Length > 0) sMac += "|";
                if (sMacTmp.Length > 0) sMac += sMacTmp;
            }
            // The result is an empty string when no adapter survives the filters.
            return sMac;
        }

        /**
		 * @Comment:  replys the system disk ID
		 */
        public string GetSystemDiskID()
        {
            string sID = "";
            // The native result code from GetSysDiskID is discarded, and callers get an empty
            // string when the library hands back no text.
            GetSysDiskID(ref sID);
            return sID;
        }

        #endregion

        public MainIFMonitor()
        {
            
        }

        ~MainIFMonitor()
        {
            
        }
        #endregion default Funktionen

        #region DLL Deklaration

        #region Initialisierung DLL Environment

        /// <summary>
        /// Every entry point uses StdCall with ANSI marshalling, and each string crosses the
        /// boundary as a pointer-sized IntPtr, so the wrappers below do all allocation and
        /// conversion themselves. SetLastError = true lets callers read Marshal.GetLastWin32Error
        /// right after a call.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "InitDLLEnviroment", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_InitDLLEnviroment();

        #endregion
        #region Licence

        /// <summary>
        /// This entry point takes three pointers to null-terminated ANSI paths, in the order
        /// licence, collection, module.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "SetLicFiles", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SetLicFiles([MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicFile,
            [MarshalAs(UnmanagedType.SysUInt)] IntPtr hCollectFile, [MarshalAs(UnmanagedType.SysUInt)] IntPtr hModulFile);

        /// <summary>
        /// The message comes back through an out pointer that the wrapper releases with
        /// FreeHGlobal, which on Windows calls LocalFree, so the library must allocate it in a way
        /// LocalFree can release.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Get_Error", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Get_Error(int iErrNr, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hSN);

        /// <summary>
        /// The three data getters share one shape: an int result plus an out pointer to ANSI text
        /// that the caller frees after reading.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "GetLicencData", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_GetLicencData([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hFiN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "GetModuleData", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_GetModuleData([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hFiN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "GetCollectionData", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_GetCollectionData([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hFiN);

        /// <summary>
        /// This entry point takes two input pointers and two output pointers; RN_Make treats an
        /// IntPtr.Zero output as no text.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "RN_MakeRequest", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_Make([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN, [MarshalAs(UnmanagedType.SysUInt)] IntPtr hMAC,
            [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hRN, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        /// <summary>
        /// These three imports take one ANSI pointer each and report their answer only through the
        /// int return value.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "AN_GetTime", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_ANGetTime([MarshalAs(UnmanagedType.SysUInt)] IntPtr hFN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "AN_GetTimeType", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_ANTimeType([MarshalAs(UnmanagedType.SysUInt)] IntPtr hFN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "AN_GetKulance", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_ANKulance([MarshalAs(UnmanagedType.SysUInt)] IntPtr hFN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "SN_GetCollectionNumber", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_GetCollectionNr([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "SN_Check", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_SN_Check([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        /// <summary>
        /// The wrapper FN_CheckToRNSN passes its sFN, sAN and sSN buffers in that order into hAN,
        /// hRN and hSN, so position, not name, decides what the library receives.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "AN_CheckANToRNSN", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_CheckANToRNSN([MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN,
            [MarshalAs(UnmanagedType.SysUInt)] IntPtr hRN, [MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN,[MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        /// <summary>
        /// IF_RN_Check is declared twice as overloads: two arguments reach the RN_Check entry point
        /// and three reach RN_CheckToSN.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "RN_Check", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_Check([MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "RN_CheckToSN", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_RN_Check([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN, [MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN,
                                             [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Get_DiskID", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Get_DiskID([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "WriteLicFiles", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_WriteLicFiles([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        /// <summary>
        /// Only the file pointer goes in; unlike most neighbouring imports this one returns no
        /// message pointer.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_Create", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_Create([MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicFile);

        /// <summary>
        /// Lic_SNInsert passes its sAN text in the position declared as hRN.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_SNInsert", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_SNInsert([MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicFile,[MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN,
                                                 [MarshalAs(UnmanagedType.SysUInt)] IntPtr hRN, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_SNDel", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_SNDel([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "AN_SetNew", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_AN_SetNew([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN,[MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN);

        /// <summary>
        /// Two date strings come back through out pointers; Lic_SetFree keeps its "1990.1.1"
        /// defaults for any that return as IntPtr.Zero.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_SetFree", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_SetFree([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN,[MarshalAs(UnmanagedType.SysUInt)] IntPtr hAN,
                                               [MarshalAs(UnmanagedType.SysUInt)] IntPtr hFN, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hFreeDate, 
                                                [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hEndingDate);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_SetFreeDays", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_SetFreeDays([MarshalAs(UnmanagedType.SysUInt)] IntPtr hSN, [MarshalAs(UnmanagedType.SysUInt)] IntPtr hEndDate,
                                                 [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_SaveFile", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_SaveFile([MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicFile, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        /// <summary>
        /// Each of the five out pointers is converted and freed separately by GetLicFiles.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "GetLic_Files", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_LicGetLicFiles([MarshalAs(UnmanagedType.SysUInt)] out IntPtr hLicPath,
            [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hLicenceFile, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hCollectionFile,
            [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hModulFile, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMonitorEXE);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_ExportLic", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_ExportLic([MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicPath, [MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicSN,
            [MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicText, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hLicFileOut, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);

        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_ImportLic", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_ImportLic([MarshalAs(UnmanagedType.SysUInt)] IntPtr hLicFile, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);


        /// <summary>
        /// The module number travels by value as a plain int, and only the reply text comes back
        /// through a pointer.
        /// </summary>
        [DllImport("MFC_IF_LicMonitor.dll", EntryPoint = "Lic_CheckModul", CharSet = CharSet.Ansi, SetLastError = true,
           CallingConvention = CallingConvention.StdCall)]
        public static extern int IF_Lic_CheckModul(int iModulNr, [MarshalAs(UnmanagedType.SysUInt)] out IntPtr hMeld);


        #endregion
        #endregion

        #region public Licence Funkctions

        /**
		 * @Comment:  initialises the DLL environment
		 */
        public int InitDLLEnviroment()
        {
            int iErr = 0;

            // The native result code is returned as is, with no added checks or translation.
            iErr = IF_InitDLLEnviroment();
            return iErr;
        }
        /**
		 * @Comment:  sets the licence files to use
		 */
        public int SetLicFiles(string sLicFile, string sCollectFile, string sModulFile)
        {
            int iErr = 0;
            IntPtr hLicFile = IntPtr.Zero;
            // Each path is copied into unmanaged memory as a null-terminated ANSI string, because
            // the import takes raw pointers rather than strings.
            hLicFile = Marshal.StringToHGlobalAnsi(sLicFile);
            IntPtr hCollectFile = IntPtr.Zero;
            hCollectFile = Marshal.StringToHGlobalAnsi(sCollectFile);
            IntPtr hModulFile = IntPtr.Zero;
            hModulFile = Marshal.StringToHGlobalAnsi(sModulFile);

            // Only the licence file is tested for existence. If it is missing the method returns 0
            // without calling the library, and the collection and module paths are not checked
            // here.
            if (!File.Exists(sLicFile)) { return iErr; }

            // The three pointers are handed over together in the order licence, collection,
            // module.
            iErr = IF_SetLicFiles(hLicFile, hCollectFile, hModulFile);
            return iErr;
        }
		/**
		 * @Comment:  gets the last Errors
		 */
        public int Get_Error(ref int IErrNr, ref string sErrMeld)
        {
            // Both outputs are reset first, so the number passed to the library below is 0
            // whatever the caller supplied.
            IErrNr = 0;
            sErrMeld = "";
            IntPtr hMeld = IntPtr.Zero;

            IF_Get_Error(IErrNr, out hMeld);
            // The text must be copied into a managed string before FreeHGlobal releases the native
            // buffer on the next line.
            sErrMeld = Marshal.PtrToStringAnsi(hMeld);
            Marshal.FreeHGlobal(hMeld);
            // The return value is the message length, so 0 means an empty message rather than a
            // native status; the native call's own int result is not used.
            return sErrMeld.Length;
        }
		/**
		 * @Comment:  gets the current Licence data
		 */
        public int GetLicencData(ref string sFile)
        {
            int iErr = 0;
            IntPtr hFiN = IntPtr.Zero;
            try
            {
                // Any exception from the call, such as DllNotFoundException or
                // EntryPointNotFoundException when the library cannot be loaded, is swallowed,
                // leaving iErr at 0 and hFiN at IntPtr.Zero.
                iErr = IF_GetLicencData(out hFiN);
            }
            catch {}
            // When no pointer comes back, sFile keeps whatever the caller passed in.
            if (hFiN != IntPtr.Zero)
            {
                sFile = Marshal.PtrToStringAnsi(hFiN);
                Marshal.FreeHGlobal(hFiN);
                // A native result of 1 is replaced by the text length: 1 with "ABC" returns 3, and
                // 1 with empty text returns 0. Any other code, including 0 or a negative value,
                // passes through unchanged.
                if (iErr == 1) { iErr = sFile.Length; }
            }
            return iErr;
        }
		/**
		 * @Comment:  replys the module licence data
		 */
        public int GetModuleData(ref string sFile)
        {
            int iErr = 0;
            IntPtr hFiN = IntPtr.Zero;

            // Unlike GetLicencData, this call has no try block, so an exception from the library
            // reaches the caller.
            iErr = IF_GetModuleData(out hFiN);
            if (hFiN != IntPtr.Zero)
            {
                sFile = Marshal.PtrToStringAnsi(hFiN);
                Marshal.FreeHGlobal(hFiN);
                // The same rule as GetLicencData applies: a result of 1 becomes sFile.Length, and
                // other codes pass through.
                if (iErr == 1) { iErr = sFile.Length; }
            }
            return iErr;
        }
		/**
		 * @Comment:  get the current licence collection data
		 */
        public int GetCollectionData(ref string sFile)
        {
            int iErr = 0;
            IntPtr hFiN = IntPtr.Zero;

            // This getter follows the GetModuleData pattern, with no try block and the same
            // result-1-to-length rule.
            iErr = IF_GetCollectionData(out hFiN);
            if (hFiN != IntPtr.Zero)
            {
                sFile = Marshal.PtrToStringAnsi(hFiN);
                Marshal.FreeHGlobal(hFiN);
                if (iErr == 1) { iErr = sFile.Length; }
            }
            return iErr;
        }
		/**
		 * @Comment:  makes a RN licence number with SN number
		 */
        public int RN_Make(string sSN, string sMac, ref string sRN, ref string sMeld)
        {
            int iErr = 0;
            // Outputs are cleared first so a call that returns no pointers leaves empty strings
            // rather than the caller's old values.
            sRN = "";
            sMeld = "";
            IntPtr hSN = IntPtr.Zero;
            IntPtr hMac = IntPtr.Zero;
            IntPtr hRN = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            hSN = Marshal.StringToHGlobalAnsi(sSN);
            hMac = Marshal.StringToHGlobalAnsi(sMac);

            // Both outputs are read before any buffer is freed. Each pointer is tested against
            // IntPtr.Zero first, because PtrToStringAnsi returns null for a zero pointer.
            iErr = IF_RN_Make(hSN, hMac, out hRN, out hMeld);
            if (hMeld != IntPtr.Zero)
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            if (hRN != IntPtr.Zero)
                sRN = Marshal.PtrToStringAnsi(hRN);

            // The two input buffers and the two native outputs are released here, after their text
            // has been copied.
            if (hMeld != IntPtr.Zero)
                Marshal.FreeHGlobal(hMeld);
            if (hSN != IntPtr.Zero)
                Marshal.FreeHGlobal(hSN);
            if (hMac != IntPtr.Zero)
                Marshal.FreeHGlobal(hMac);
            if (hRN != IntPtr.Zero)
                Marshal.FreeHGlobal(hRN);
            return iErr;
        }
		/**
		 * @Comment:  the licence time
		 */
        public int GetTime(string sFN)
        {
            int iErr = 0;
            IntPtr hFN = IntPtr.Zero;

            hFN = Marshal.StringToHGlobalAnsi(sFN);

            // The native int is returned unchanged as the method's only output.
            iErr = IF_ANGetTime(hFN);
            return iErr;
        }
		/**
		 * @Comment:  the licence type
		 */
        public int GetTimeType(string sFN)
        {
            int iErr = 0;
            IntPtr hFN = IntPtr.Zero;

            hFN = Marshal.StringToHGlobalAnsi(sFN);

            iErr = IF_ANTimeType(hFN);
            return iErr;
        }
		/**
		 * @Comment:  the kulance of the licence
		 */
        public int GetKulance(string sFN)
        {
            int iErr = 0;
            IntPtr hFN = IntPtr.Zero;

            hFN = Marshal.StringToHGlobalAnsi(sFN);

            // This follows the same single-pointer pattern as GetTime and GetTimeType.
            iErr = IF_ANKulance(hFN);
            return iErr;
        }

        /// <summary>
        /// An empty sSN yields -1 without a native call. sSN must not be null, because its Length
        /// is read first.
        /// </summary>
        public int SN_GetCollectionNr(string sSN)
        {
            int iErr = 0;
            IntPtr hSN = IntPtr.Zero;

            if (sSN.Length <= 0)
            {
                iErr = -1;
            }
            else
            {
                hSN = Marshal.StringToHGlobalAnsi(sSN);
                iErr = IF_SN_GetCollectionNr(hSN);
            }
            // hSN is still IntPtr.Zero on the empty-input path, so this guard frees only a buffer
            // that was actually allocated.
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            return iErr;
        }
		/**
		 * @Comment:  checks the serial number
		 */
        public int SNCheck(string sSN)
        {
            int iErr = 0;
            IntPtr hSN = IntPtr.Zero;

            // The empty-input rule is the same as in SN_GetCollectionNr: the method returns -1 and
            // makes no native call.
            if (sSN.Length <= 0)
            {
                iErr = -1;
            }
            else
            {
                hSN = Marshal.StringToHGlobalAnsi(sSN);
                iErr = IF_SN_Check(hSN);
            }
            return iErr;
        }

        public int FN_CheckToRNSN(string sFN, string sAN, string sSN, ref string sMeld)
        {
            // A result below 1 is the only case where the reply text is read into sMeld, so
            // results of 1 or more leave sMeld empty.
            int iErr = 0;
            IntPtr hFN = IntPtr.Zero;
            IntPtr hAN = IntPtr.Zero;
            IntPtr hSN = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            sMeld = "";

            hFN = Marshal.StringToHGlobalAnsi(sFN);
            hAN = Marshal.StringToHGlobalAnsi(sAN);
            hSN = Marshal.StringToHGlobalAnsi(sSN);

            // The library receives sFN, sAN and sSN in that order.
            iErr = IF_AN_CheckANToRNSN(hFN, hAN, hSN, out hMeld);
            if (iErr < 1)
            {
                // hMeld is not tested against IntPtr.Zero here, so a zero pointer on a result
                // below 1 makes sMeld null.
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            }

            if (hFN != IntPtr.Zero) { Marshal.FreeHGlobal(hFN); }
            if (hAN != IntPtr.Zero) { Marshal.FreeHGlobal(hAN); }
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            // hMeld is freed whether or not it was read, so a reply buffer returned on success is
            // released too.
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
		/**
		 * @Comment:  checks the grand number
		 */
        public int AN_Check(string sAN, ref string sMeld)
        {
            int iErr = 0;
            sMeld = "";
            IntPtr hAN = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            hAN = Marshal.StringToHGlobalAnsi(sAN);

            // With two arguments this resolves to the RN_Check entry point, not RN_CheckToSN.
            iErr = IF_RN_Check(hAN, out hMeld);
            // Reply text is kept only for results below 1, matching the other check wrappers.
            if (iErr < 1)
            {
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            }
            if (hAN != IntPtr.Zero) { Marshal.FreeHGlobal(hAN); }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
		/**
		 * @Comment:  checks the grand number with serial number
		 */
        public int AN_CheckToSN(string sSN, string sAN, ref string sMeld)
        {
            int iErr = 0;
            sMeld = "";
            IntPtr hSN = IntPtr.Zero;
            IntPtr hAN = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            hSN = Marshal.StringToHGlobalAnsi(sSN);
            hAN = Marshal.StringToHGlobalAnsi(sAN);

            // Three arguments select the overload bound to RN_CheckToSN, with sSN first and sAN
            // second.
            iErr = IF_RN_Check(hSN, hAN, out hMeld);
            if (iErr < 1)
            {
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            }
            if (hAN != IntPtr.Zero) { Marshal.FreeHGlobal(hAN); }
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
        /**
		 * @Comment:  replys the actual disk serial number
		 */
        public int GetSysDiskID(ref string sDiskID)
        {
            int iErr = 0;
            sDiskID = "";
            IntPtr hMeld = IntPtr.Zero;

            iErr = IF_Get_DiskID(out hMeld);
            // A zero pointer leaves sDiskID as the empty string set above; the native code is
            // returned either way.
            if (hMeld != IntPtr.Zero)
            {
                sDiskID = Marshal.PtrToStringAnsi(hMeld);
            }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
        /**
		 * @Comment:  Writes the current licence files
		 */
        public int WriteLicFiles(ref string sMeld)
        {
            int iErr = 0;
            sMeld = "";
            IntPtr hMeld = IntPtr.Zero;

            iErr = IF_WriteLicFiles(out hMeld);

            // The reply text is copied whenever a pointer comes back, regardless of the result
            // code.
            if (hMeld != IntPtr.Zero)
            {
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
		/**
		 * @Comment:  creates a new licence file
		 */
        public int Lic_Create(string sLicFile, ref string sMeld)
        {
            int iErr = 0;
            sMeld = "";
            IntPtr hLic = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;


            // An empty path returns 0 with no native call. A null path would throw here, because
            // Length is read.
            if (sLicFile.Length <= 0) { return iErr; }
            
            // Allocation and the native call share one try block, so a failure in either is
            // swallowed, and iErr stays 0 unless the call completed.
            try
            {
                hLic = Marshal.StringToHGlobalAnsi(sLicFile);
                iErr = IF_Lic_Create(hLic);
            }
            catch { }

            if (hMeld != IntPtr.Zero) { sMeld = Marshal.PtrToStringAnsi(hMeld); }
            // The buffer is freed after the try block, so the path is released even when the
            // native call threw.
            if (hLic != IntPtr.Zero) { Marshal.FreeHGlobal(hLic); }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
		/**
		 * @Comment:  adding a new licence serial number to the licence files
		 */
        public int Lic_SNInsert(string sfile, string sSN, string sAN, ref string sMeld)
        {
            int iErr = 0;
            IntPtr hFile = IntPtr.Zero;
            IntPtr hSN = IntPtr.Zero;
            IntPtr hAN = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;


            // An empty string still becomes a one-byte buffer holding only the terminator. A null
            // string gives IntPtr.Zero, which the free guards below skip.
            hFile = Marshal.StringToHGlobalAnsi(sfile);
            hSN = Marshal.StringToHGlobalAnsi(sSN);
            hAN = Marshal.StringToHGlobalAnsi(sAN);

            iErr = IF_Lic_SNInsert(hFile, hSN, hAN, out hMeld);
            // sMeld is not cleared first, so when no reply pointer comes back the caller's
            // previous text survives.
            if (hMeld != IntPtr.Zero)
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            if (hMeld != IntPtr.Zero)
                Marshal.FreeHGlobal(hMeld);

            if (hFile != IntPtr.Zero) { Marshal.FreeHGlobal(hFile); }
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            if (hAN != IntPtr.Zero) { Marshal.FreeHGlobal(hAN); }
            return iErr;
        }
		/**
		 * @Comment:  deletes a licence serial number
		 */
        public int Lic_SNDel(string sSN)
        {
            int iErr = 0;
            IntPtr hSN = IntPtr.Zero;

            hSN = Marshal.StringToHGlobalAnsi(sSN);

            // The buffer is freed right after the call, and the native int is the whole result.
            iErr = IF_Lic_SNDel(hSN);
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            return iErr;
        }
		/**
		 * @Comment:  writes the licence grand number to the licence serial number
		 */
        public int AN_SetNew(string sSN, string sAN)
        {
            int iErr = 0;
            IntPtr hSN = IntPtr.Zero;
            IntPtr hAN = IntPtr.Zero;

            hSN = Marshal.StringToHGlobalAnsi(sSN);
            hAN = Marshal.StringToHGlobalAnsi(sAN);

            // The library receives sSN first and sAN second, and its int result is returned
            // unchanged.
            iErr = IF_AN_SetNew(hSN, hAN);

            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            if (hAN != IntPtr.Zero) { Marshal.FreeHGlobal(hAN); }
            return iErr;
        }
		/**
		 * @Comment:  sets a new licence time
		 */
        public int Lic_SetFree(string sSN, string sAN, string sFN, ref string sFreeDate, ref string sEndigDate)
        {
            int iErr = 0;
            // Both outputs start as "1990.1.1", so each holds that text rather than the caller's
            // old value when the library returns no pointer for it.
            sFreeDate = "1990.1.1";
            sEndigDate = "1990.1.1";
            IntPtr hSN = IntPtr.Zero;
            IntPtr hAN = IntPtr.Zero;
            IntPtr hFN = IntPtr.Zero;
            IntPtr hFreeDate = IntPtr.Zero;
            IntPtr hEndingDate = IntPtr.Zero;

            hSN = Marshal.StringToHGlobalAnsi(sSN);
            hAN = Marshal.StringToHGlobalAnsi(sAN);
            hFN = Marshal.StringToHGlobalAnsi(sFN);

            // sSN, sAN and sFN go in that order, and the two dates come back as separate native
            // buffers.
            iErr = IF_Lic_SetFree(hSN, hAN, hFN, out hFreeDate, out hEndingDate);
            if (hFreeDate != IntPtr.Zero)
                sFreeDate = Marshal.PtrToStringAnsi(hFreeDate);
            if (hEndingDate != IntPtr.Zero)
                sEndigDate = Marshal.PtrToStringAnsi(hEndingDate);

            if (hFreeDate != IntPtr.Zero) { Marshal.FreeHGlobal(hFreeDate); }
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hEndingDate); }
            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            if (hAN != IntPtr.Zero) { Marshal.FreeHGlobal(hAN); }
            if (hFN != IntPtr.Zero) { Marshal.FreeHGlobal(hFN); }
            return iErr;
        }
		/**
		 * @Comment:  sets the time of a kulance licence
		 */
        public int Lic_SetFreeDays(string sSN, string sEndDate, ref string sMeld)
        {
            int iErr = 0;
            sMeld = "";
            IntPtr hSN = IntPtr.Zero;
            IntPtr hEndDate = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            hSN = Marshal.StringToHGlobalAnsi(sSN);
            hEndDate = Marshal.StringToHGlobalAnsi(sEndDate);

            // Besides the int, only the reply text comes back, and it is read whenever its pointer
            // is non-zero.
            iErr = IF_Lic_SetFreeDays(hSN, hEndDate, out hMeld);
            if (hMeld != IntPtr.Zero)
                sMeld = Marshal.PtrToStringAnsi(hMeld);

            if (hSN != IntPtr.Zero) { Marshal.FreeHGlobal(hSN); }
            if (hEndDate != IntPtr.Zero) { Marshal.FreeHGlobal(hEndDate); }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }

            return iErr;
        }
		/**
		 * @Comment:  saves a created new licence file
		 */
        public int Lic_SaveFile(string sLicFile, ref string sMeld)
        {
            int iErr = 0;
            IntPtr hFile = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            // The path is converted outside the try block, so a conversion failure is not caught.
            // Any exception from the native call is swallowed and leaves iErr at 0.
            hFile = Marshal.StringToHGlobalAnsi(sLicFile);

            try
            {
                iErr = IF_Lic_SaveFile(hFile, out hMeld);
            }
            catch { }

            // sMeld is not reset in this method, so without a reply pointer the caller's old text
            // stays.
            if (hMeld != IntPtr.Zero)
                sMeld = Marshal.PtrToStringAnsi(hMeld);
            if (hMeld != IntPtr.Zero)
                Marshal.FreeHGlobal(hMeld);

            if (hFile != IntPtr.Zero) { Marshal.FreeHGlobal(hFile); }
            return iErr;
        }
		/**
		 * @Comment:  replys all used licence files
		 */
        public int GetLicFiles(ref string sLicPath, ref string sLicenceFile, ref string sCollectionFile, ref string sModulFile, ref string sMonitorEXE)
        {
            int iErr = 0;
            IntPtr hLicPath = IntPtr.Zero;
            IntPtr hLicFile = IntPtr.Zero;
            IntPtr hCollFile = IntPtr.Zero;
            IntPtr hModFile = IntPtr.Zero;
            IntPtr hMonFile = IntPtr.Zero;

            // All five outputs start empty, so any path the library does not report reads as an
            // empty string.
            sLicPath = "";
            sLicenceFile = "";
            sCollectionFile = "";
            sModulFile = "";
            sMonitorEXE = "";

            iErr = IF_LicGetLicFiles(out hLicPath, out hLicFile, out hCollFile, out hModFile, out hMonFile);
            // Each output is converted and then freed in pairs, so every string is copied before
            // its buffer is released.
            if (hLicPath != IntPtr.Zero) { sLicPath = Marshal.PtrToStringAnsi(hLicPath); }
            if (hLicPath != IntPtr.Zero) { Marshal.FreeHGlobal(hLicPath); }
            if (hLicFile != IntPtr.Zero) { sLicenceFile = Marshal.PtrToStringAnsi(hLicFile); }
            if (hLicFile != IntPtr.Zero) { Marshal.FreeHGlobal(hLicFile); }
            if (hCollFile != IntPtr.Zero) { sCollectionFile = Marshal.PtrToStringAnsi(hCollFile); }
            if (hCollFile != IntPtr.Zero) { Marshal.FreeHGlobal(hCollFile); }
            if (hModFile != IntPtr.Zero) { sModulFile = Marshal.PtrToStringAnsi(hModFile); }
            if (hModFile != IntPtr.Zero) { Marshal.FreeHGlobal(hModFile); }
            if (hMonFile != IntPtr.Zero) { sMonitorEXE = Marshal.PtrToStringAnsi(hMonFile); }
            if (hMonFile != IntPtr.Zero) { Marshal.FreeHGlobal(hMonFile); }

            return iErr;
        }
		/**
		 * @Comment:  exports the licence of a serial number
		 */
        public int ExportLic(string sLicPath, string sSN, string sText, ref string sFileOut, ref string sMeld)
        {
            int iErr = 0;
            sFileOut = "";
            sMeld = "";
            IntPtr hLicPath = IntPtr.Zero;
            IntPtr hLicSN = IntPtr.Zero;
            IntPtr hText = IntPtr.Zero;
            IntPtr hLicFileOut = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            // All three inputs must be non-empty; otherwise the method returns 0 with empty
            // outputs and never calls the library. A null input would throw on Length.
            if (sLicPath.Length > 0 && sSN.Length > 0 && sText.Length > 0)
            {
                hLicPath = Marshal.StringToHGlobalAnsi(sLicPath);
                hLicSN = Marshal.StringToHGlobalAnsi(sSN);
                hText = Marshal.StringToHGlobalAnsi(sText);

                iErr = IF_ExportLic(hLicPath, hLicSN, hText, out hLicFileOut, out hMeld);
                // Both outputs are copied here but freed only after the if block, so one cleanup
                // sequence covers both paths; on the skipped path every pointer is still
                // IntPtr.Zero.
                if (hLicFileOut != IntPtr.Zero) { sFileOut = Marshal.PtrToStringAnsi(hLicFileOut); }
                if (hMeld != IntPtr.Zero) { sMeld = Marshal.PtrToStringAnsi(hMeld); }
            }
            if (hLicPath != IntPtr.Zero) { Marshal.FreeHGlobal(hLicPath); }
            if (hLicSN != IntPtr.Zero) { Marshal.FreeHGlobal(hLicSN); }
            if (hText != IntPtr.Zero) { Marshal.FreeHGlobal(hText); }
            if (hLicFileOut != IntPtr.Zero) { Marshal.FreeHGlobal(hLicFileOut); }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
		/**
		 * @Comment:  imports a licence file
		 */
        public int ImportLic(string sLicFile, ref string sMeld)
        {
            int iErr = 0;
            IntPtr hLicFile = IntPtr.Zero;
            IntPtr hMeld = IntPtr.Zero;

            sMeld = "";
            // An empty path skips the native call and returns 0 with an empty sMeld.
            if (sLicFile.Length > 0)
            {
                hLicFile = Marshal.StringToHGlobalAnsi(sLicFile);

                iErr = IF_ImportLic(hLicFile, out hMeld);
                if (hMeld != IntPtr.Zero)
                {
                    sMeld = Marshal.PtrToStringAnsi(hMeld);
                }
            }
            // Cleanup sits outside the if block so it runs on both paths; on the empty path both
            // pointers are still IntPtr.Zero and nothing is freed.
            if (hLicFile != IntPtr.Zero) { Marshal.FreeHGlobal(hLicFile); }
            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
		/**
		 * @Comment:  Checks a modul licence and replyes the matching serial number
		 */
        public int Lic_CheckModul(int iModulNr, ref string sBestNS)
        {
            int iErr = -6;
            IntPtr hMeld = IntPtr.Zero;

            sBestNS = "";
            // sBestNS receives the reply text only when a pointer comes back and otherwise stays
            // empty; the native int is returned as is.
            iErr = IF_Lic_CheckModul(iModulNr, out hMeld);
            if (hMeld != IntPtr.Zero)
            {
                sBestNS = Marshal.PtrToStringAnsi(hMeld);
            }

            if (hMeld != IntPtr.Zero) { Marshal.FreeHGlobal(hMeld); }
            return iErr;
        }
        #endregion

    }
}

/*
 * One dialog collects a 19-character number in four four-character boxes joined by dashes; iType
 * chooses whether it is a serial number (1), a request number (2) or a release number (3).
 * CheckKey filters and uppercases keystrokes. Every text change runs ChangedText for pasting,
 * moving focus and live validation, and SetToolTipSN refreshes a spelled-out tooltip from the main
 * dialog's DTSpell table. The caller sets iType, PointShow and any known sSN or sAN before showing
 * the form. It reads the outcome back from iRetCode, sSN, sAN, sFN and the two dates.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;

namespace TeltaRex
{
    public partial class FrmModNummer : Form
    {
        public Lic_Monitor oMain;
        /// <summary>
        /// Result for the caller: 0 after Exit, otherwise the code of the last check or monitor
        /// call made by ButApplay_Click.
        /// </summary>
        public int iRetCode;
        /// <summary>
        /// Mode read by Shown, ChangedText and the button handlers: 1 serial number, 2 request
        /// number, 3 release number; any other value closes the form as soon as it is shown.
        /// </summary>
        public int iType;
        public MainIFMonitor oIFMonitor;

        private ToolTip MyToolTip = new ToolTip();
        /// <summary>
        /// Replaced in Load by the main dialog's table; each row maps a character in column Sign to
        /// a spelled text in column Spell1.
        /// </summary>
        private DataTable DTSpell = new DataTable();

        /// <summary>
        /// Serial, request and release numbers in dashed 19-character form; the caller may preset
        /// sSN and sAN, and ButApplay_Click overwrites or clears them.
        /// </summary>
        public string sSN = "";
        public string sAN = "";
        public string sFN = "";

        public string sEndingDate = "";
        public string sFreeDate = "";

        /// <summary>
        /// Screen position applied when the form is shown.
        /// </summary>
        public Point PointShow = new Point(10, 10);

        public FrmModNummer(object o_Main)
        {
            InitializeComponent();

            oMain = (Lic_Monitor)o_Main;
        }

        /// <summary>
        /// The monitor and the spelling table come from the main dialog here, so both must be ready
        /// on oMain before the form loads.
        /// </summary>
        private void FrmModNummer_Load(object sender, EventArgs e)
        {
            oIFMonitor = oMain.oIFMonitor;

            DTSpell = oMain.DTSpell;

            MyToolTip.AutoPopDelay = 10000;
            MyToolTip.InitialDelay = 200;
            MyToolTip.ReshowDelay = 200;
            MyToolTip.ShowAlways = true;

            iRetCode = 0;

            TBSN1.Text = "";
            TBSN2.Text = "";
            TBSN3.Text = "";
            TBSN4.Text = "";
        }

        private void FrmModNummer_Shown(object sender, EventArgs e)
        {
            string sTitle = "";

            // Hidden by default; only mode 2 with a complete serial number (four groups of four
            // plus three dashes, 19 characters) makes it visible.
            ButNewNumber.Visible = false;

            Location = PointShow;

            switch (iType)
            {
                case 1:
                    sTitle = "Eingabe Seriennummer";

                    SetToolTipSN("TBSN1");
                    SetToolTipSN("TBSN2");
                    SetToolTipSN("TBSN3");
                    SetToolTipSN("TBSN4");
                    break;

                case 2:
                    sTitle = "Eingabe Anforderungsnummer";

                    if (sSN.Length == 19)
                    {
                        ButNewNumber.Text = "<  Neue\r\nAnfordeungsnummer";
                        ButNewNumber.Visible = true;    
                    }
                    break;

                case 3:
                    sTitle = "Eingabe Freischaltnummer";

                    ButNewNumber.Text = "<  Neue\r\nFreischaltnummer";
                    // The caption is set but the button stays hidden, so release numbers are never
                    // generated from this form.
                    ButNewNumber.Visible = false;
                    break;

                default:
                    // Closes at once for an unsupported mode; the remaining lines of this handler
                    // still run on the closing form.
                    this.Close();
                    break;
            }
            this.Text = sTitle;

            LMeld.Text = "";
        }

        /// <summary>
        /// Each box that held text raises TextChanged when cleared, which also empties its tooltip.
        /// </summary>
        private void ButClSN_Click(object sender, EventArgs e)
        {
            TBSN1.Text = "";
            TBSN2.Text = "";
            TBSN3.Text = "";
            TBSN4.Text = "";
        }

        /// <summary>
        /// All four TextChanged handlers pass their own box name so the shared helpers know which
        /// box changed.
        /// </summary>
        private void TBSN1_TextChanged(object sender, EventArgs e)
        {
            ChangedText("TBSN1", sender, e);
            SetToolTipSN("TBSN1");
        }

        private void TBSN2_TextChanged(object sender, EventArgs e)
        {
            ChangedText("TBSN2", sender, e);
            SetToolTipSN("TBSN2");
        }

        private void TBSN3_TextChanged(object sender, EventArgs e)
        {
            ChangedText("TBSN3", sender, e);
            SetToolTipSN("TBSN3");
        }

        private void TBSN4_TextChanged(object sender, EventArgs e)
        {
            ChangedText("TBSN4", sender, e);
            SetToolTipSN("TBSN4");
        }

        /// <summary>
        /// Writes the filtered character back, so CheckKey both rejects and uppercases keystrokes
        /// in place.
        /// </summary>
        private void TBSN1_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (Char)CheckKey("TBSN1", sender, e.KeyChar);
        }

        private void TBSN2_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (Char)CheckKey("TBSN2", sender, e.KeyChar);
        }

        private void TBSN3_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (Char)CheckKey("TBSN3", sender, e.KeyChar);
        }

        private void TBSN4_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (Char)CheckKey("TBSN4", sender, e.KeyChar);
        }

        /// <summary>
        /// Returns the character code to keep. Backspace (8) and the Ctrl+C, Ctrl+V and Ctrl+X
        /// control codes (3, 22, 24) pass unchanged, and Ctrl+C also copies the whole number.
        /// Digits and the letters A–M and R–Z pass. Lowercase a–m and r–z are shifted down by 32 to
        /// uppercase, and everything else, including N to Q, becomes 0. Example: 'b' (98) returns
        /// 66 'B'; 'n' (110) returns 0.
        /// </summary>
        private int CheckKey(string sObjName, object sender, int iKeyNr)
        {
            int iRet = 0;

            if (iKeyNr == 8)
            {
                iRet = iKeyNr;
            }
            else
                if (iKeyNr == 3)
                {
                    CopyToClipboard(sObjName, sender);
                    iRet = iKeyNr;
                }
                else
                    if (iKeyNr == 22)
                    {
                        iRet = iKeyNr;
                    }
                    else
                        if (iKeyNr == 24)
                        {
                            iRet = iKeyNr;
                        }
                        else
                            if (iKeyNr >= 48 && iKeyNr <= 57)
                            {
                                iRet = iKeyNr;
                            }
                            else
                                if (iKeyNr >= 65 && iKeyNr <= 77)
                                {
                                    iRet = iKeyNr;
                                }
                                else
                                    if (iKeyNr >= 82 && iKeyNr <= 90)
                                    {
                                        iRet = iKeyNr;
                                    }
                                    else
                                        if (iKeyNr >= 97 && iKeyNr <= 109)
                                        {
                                            iRet = iKeyNr - 32;
                                        }
                                        else
                                            if (iKeyNr >= 114 && iKeyNr <= 122)
                                            {
                                                iRet = iKeyNr - 32;
                                            }
                                            else
                                            {
                                                iRet = 0;
                                            }
                            
            return iRet;
        }

        /// <summary>
        /// Joins the four boxes with dashes and copies only when the result reaches 19 characters,
        /// that is when the boxes hold at least 16 characters together. For example, ABCD, EFGH,
        /// JKLM and RSTU are copied as ABCD-EFGH-JKLM-RSTU.
        /// </summary>
        private void CopyToClipboard(string sObjName, object sender)
        {
            string sSN=""; 

            if (sObjName == "TBSN1" || sObjName == "TBSN2" || sObjName == "TBSN3" || sObjName == "TBSN4")
            {
                sSN += TBSN1.Text;
                sSN += "-";
                sSN += TBSN2.Text;
                sSN += "-";
                sSN += TBSN3.Text;
                sSN += "-";
                sSN += TBSN4.Text;
            }

            if (sSN.Length >= 19)
            { 
                Clipboard.Clear();
                Clipboard.SetText(sSN);
            }
        }

        /// <summary>
        /// Handles three things for the changed box. A pasted whole number is spread over the
        /// boxes, a completed group moves focus on, and a complete number in the last box is
        /// checked at once.
        /// </summary>
        private void ChangedText(string sObjName, object sender, EventArgs e)
        {
            TextBox myTB = (TextBox)sender;
            string s = "";

            // Trimming and dropping dashes turns a pasted ABCD-EFGH-JKLM-RSTU into 16 characters,
            // which are split 4/4/4/4 into the boxes. Each assignment raises TextChanged for that
            // box, so this method runs again for every box it fills.
            s = myTB.Text.Trim();
            s = s.Replace("-", "");
            if (s.Length == 16)
            {
                if (sObjName == "TBSN1" || sObjName == "TBSN2" || sObjName == "TBSN3" || sObjName == "TBSN4")
                {
                    try
                    {
                        TBSN1.Text = s.Substring(0, 4);
                        TBSN2.Text = s.Substring(4, 4);
                        TBSN3.Text = s.Substring(8, 4);
                        TBSN4.Text = s.Substring(12, 4);
                    }
                    catch
                    {}
                }
            }

            // Focus moves on the stripped text of the changed box, so typing the fourth character
            // of a group jumps to the next box, and the last box hands focus to the message label.
            if (s.Length == 4 && sObjName == "TBSN1")
            {
                TBSN2.Focus();
            }
            
            if (s.Length == 4 && sObjName == "TBSN2")
            {
                TBSN3.Focus();
            }

            if (s.Length == 4 && sObjName == "TBSN3")
            {
                TBSN4.Focus();
            }

            if (s.Length == 4 && sObjName == "TBSN4")
            {
                LMeld.Focus();
            }

            string sNr = "";

            string sMeld = "";

            if (sObjName == "TBSN1" || sObjName == "TBSN2" || sObjName == "TBSN3" || sObjName == "TBSN4")
            {
                if (TBSN1.Text.Length == 4 && TBSN2.Text.Length == 4 && TBSN3.Text.Length == 4 && TBSN4.Text.Length == 4)
                {
                    sNr += TBSN1.Text;
                    sNr += "-";
                    sNr += TBSN2.Text;
                    sNr += "-";
                    sNr += TBSN3.Text;
                    sNr += "-";
                    sNr += TBSN4.Text;

                    // Validation fires only when the last box was the one changed. Mode 1 shows a
                    // serial-number error in LMeld, and mode 2 checks the number as a request
                    // number for the preset sSN.
                    if (sNr.Length == 19 && sObjName == "TBSN4")
                    {
                        if (iType == 1)
                        {
                            CheckSN(sNr);
                        }
                        if (iType == 2)
                        {
                            CheckANBySN(sSN, sNr, out sMeld);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the tooltip by looking up every character of the named box in DTSpell and joining
        /// the Spell1 texts of all matching rows with single spaces. A character without a row adds
        /// nothing, and one with two rows adds both texts. Callers pass only the four box names,
        /// which the lookup needs to find the box.
        /// </summary>
        private void SetToolTipSN(string sTName, string sTT_Text = "")
        {
            string sN = "";
            string sTTStatus = "";
            TextBox myT = null;

            switch (sTName)
            {
                case "TBSN1":
                    sN = TBSN1.Text;
                    myT = TBSN1;
                    break;
                case "TBSN2":
                    sN = TBSN2.Text;
                    myT = TBSN2;
                    break;
                case "TBSN3":
                    sN = TBSN3.Text;
                    myT = TBSN3;
                    break;
                case "TBSN4":
                    sN = TBSN4.Text;
                    myT = TBSN4;
                    break;
            }

            char cc;

            sTTStatus = "";
            for (int i = 0; i < sN.Length; i++)
            {
                cc = sN[i];
                for (int j = 0; j < DTSpell.Rows.Count; j++)
                {
                    if (DTSpell.Rows[j]["Sign"].ToString() == cc.ToString())
                    {
                        if (sTTStatus.Length > 0)
                        {
                            sTTStatus += " ";
                        }
                        sTTStatus += DTSpell.Rows[j]["Spell1"].ToString();
                    }
                }
            }

            switch (sTName)
            {
                case "TBSN1":
                    MyToolTip.SetToolTip(TBSN1, sTTStatus);
                    break;
                case "TBSN2":
                    MyToolTip.SetToolTip(TBSN2, sTTStatus);
                    break;
                case "TBSN3":
                    MyToolTip.SetToolTip(TBSN3, sTTStatus);
                    break;
                case "TBSN4":
                    MyToolTip.SetToolTip(TBSN4, sTTStatus);
                    break;
            }
            
            myT.Refresh();
        }

        /// <summary>
        /// Returns 1 when the monitor's serial check is non-negative, otherwise the monitor's
        /// negative code. On failure it shows an error and clears sAN and sFN.
        /// </summary>
        private int CheckSN(string sSN)
        {
            int iRet = -1;
            
            iRet = oIFMonitor.SNCheck(sSN);
            if (iRet < 0)
            {
                LMeld.Text = "Die Seriennummer ist fehlerhaft";
                sAN = "";
                sFN = "";
            }
            else
            {
                LMeld.Text = "";
                iRet = 1;    
            }
            return iRet;
        }

        /// <summary>
        /// Derives a request number from the serial number and a machine identifier: the MAC
        /// address if the monitor returns one, otherwise the disk ID. sMAC returns the identifier
        /// used, sAN the generated number, and the return value is RN_Make's code.
        /// </summary>
        public int MakeAN(string sSN, ref string sAN, ref string sMAC)
        {
            int iRet = -1;
            string sMeld = "";
            string sDiskID = "";

            sMAC = "";
            sAN = "";

            sMAC = oIFMonitor.GetSystemMac();
            sDiskID = oIFMonitor.GetSystemDiskID();
            if (sMAC.Length <= 0)
            {
                sMAC = sDiskID;
            }

            iRet = oIFMonitor.RN_Make(sSN, sMAC, ref sAN, ref sMeld);
            return iRet;
        }
        
        /// <summary>
        /// Returns 1 only when the monitor is set, both numbers have 19 characters, and the request
        /// number passes AN_Check and then AN_CheckToSN. Otherwise it returns -1, with sMeld
        /// holding whatever message the monitor set.
        /// </summary>
        private int CheckANBySN(string sSN, string sAN, out string sMeld)
        {
            int iRet = -1;
            sMeld = "";
            int iTemp = 0;

            if (oIFMonitor != null)
            {
                if (sSN.Length == 19 && sAN.Length == 19)
                {
                    iTemp = oIFMonitor.AN_Check(sAN, ref sMeld);
                    if (iTemp >= 0)
                    {
                        iTemp = oIFMonitor.AN_CheckToSN(sSN, sAN, ref sMeld);
                        if (iTemp >= 0)
                        {
                            iRet = 1;
                        }
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Clears sSN and sets iRetCode to 0 so the caller sees a cancelled entry.
        /// </summary>
        private void ButExit_Click(object sender, EventArgs e)
        {
            sSN = "";
            iRetCode = 0;
            Close();
        }

        private void ButApplay_Click(object sender, EventArgs e)
        {
            string sMet = "";
            int iTemp = 0;

            // Only four complete groups replace sSN or sAN; otherwise the values preset by the
            // caller or kept from an earlier apply are checked instead.
            if (TBSN1.Text.Length == 4 && TBSN2.Text.Length == 4 && TBSN3.Text.Length == 4 && TBSN4.Text.Length == 4)
            {
                if (iType == 1)
                {
                    sSN = "";                 
                    sSN += TBSN1.Text;
                    sSN += "-";
                    sSN += TBSN2.Text;
                    sSN += "-";
                    sSN += TBSN3.Text;
                    sSN += "-";
                    sSN += TBSN4.Text;
                }
                if (iType == 2)
                {
                    sAN = "";                   
                    sAN += TBSN1.Text;
                    sAN += "-";
                    sAN += TBSN2.Text;
                    sAN += "-";
                    sAN += TBSN3.Text;
                    sAN += "-";
                    sAN += TBSN4.Text;
                }
            }

            string sMeld = "";

            // In mode 1 the serial number must pass CheckSN, then a request number is generated
            // for this machine and cross-checked. Only then are the serial number and its request
            // number inserted into the licence file named by the main dialog's Datasaver. A failed
            // serial check or a failed generation clears sSN and sAN.
            if (iType == 1)
            {
                iRetCode = CheckSN(sSN);
                // ret muss == 1
                if (iRetCode >= 1)
                {
                    sAN = "";
                    iRetCode = MakeAN(sSN, ref sAN, ref sMeld);

                    if (iRetCode >= 1)
                    {
                        iRetCode = oIFMonitor.AN_CheckToSN(sSN, sAN, ref sMeld);
                        if (iRetCode >= 1)
                        {
                            iTemp = 0;
                            sMeld = "";

                            Thread.Sleep(50);
                            iTemp = oIFMonitor.Lic_SNInsert(oMain.oDatasaver.sLicenceFile, sSN, sAN, ref sMeld);
                            Thread.Sleep(50);

                            iRetCode = iTemp;
                        }
                    }
                    else
                    {
                        sSN = "";
                        sAN = "";
                    }
                }
                else
                {
                    sSN = "";
                    sAN = "";
                }
            }

            // In mode 2 a failing check shows the monitor's message and returns early, the only
            // path that keeps the form open. A passing check stores the request number through
            // AN_SetNew.
            if (iType == 2)
            {
                sMeld = "";
                iRetCode = CheckANBySN(sSN, sAN, out sMeld);
                if (iRetCode < 1)
                {
                    LMeld.Text = sMeld;
                    sAN = "";
                    return;
                }
                else
                {
                    LMeld.Text = "";
                }

                iRetCode = oIFMonitor.AN_SetNew(sSN, sAN);
                    iTemp = iRetCode;
            }

            // Mode 3 builds the release number from the boxes even when they are incomplete, so a
            // short group shows up as a length error. For example, boxes AB, CDEF, GHIJ and KLMN
            // give 18 characters and "ungültige Freischaltnummer". The codes are -1 for a wrong
            // length, -2 for a failed check, and 1 after Lic_SetFree succeeds and fills sFreeDate
            // and sEndingDate.
            if (iType == 3)
            {
                sMeld = "";
                iTemp = 0;

                sFN = "";
                sFN += TBSN1.Text;
                sFN += "-";
                sFN += TBSN2.Text;
                sFN += "-";
                sFN += TBSN3.Text;
                sFN += "-";
                sFN += TBSN4.Text;

                if (sSN.Length != 19)
                {
                    sMeld = "ungültige Seriennummer";
                    iTemp = -1;
                }
                else
                    if (sAN.Length != 19)
                    {
                        sMeld = "ungültige Anforderungsnummer";
                        iTemp = -1;
                    }
                    else
                        if (sFN.Length != 19)
                        {
                            sMeld = "ungültige Freischaltnummer";
                            iTemp = -1;
                        }
                        else
                        {
                            iTemp = CheckSN(sSN);
                            if (iTemp != 1)
                            {
                                sMeld = "ungültige Seriennummer";
                                iTemp = -2;
                            }
                            else
                            {
                                iTemp = oIFMonitor.AN_CheckToSN(sSN, sAN, ref sMet);
                                if (iTemp != 1)
                                {
                                    sMeld = "ungültige Anforderungsnummer \r\npasst nicht zur Seriennummer";
                                    iTemp = -2;
                                }
                                else
                                {
                                    iTemp = oIFMonitor.FN_CheckToRNSN(sFN, sAN, sSN, ref sMeld);
                                    if (iTemp != 1)
                                    {
                                        sMeld = "ungültige Freischaltnummer \r\npasst nicht zur Seriennummer \r\nund  Anforderungsnummer";
                                        iTemp = -2;
                                    }
                                    else
                                    {
                                        sEndingDate = "";
                                        sFreeDate = "";
                                        iTemp = oIFMonitor.Lic_SetFree(sSN, sAN, sFN, ref sFreeDate, ref sEndingDate);
                                        if (iTemp != 1)
                                        {
                                            sMeld = "Freischaltnummer nicht erfolgreich";
                                            iTemp = -2;
                                        }
                                        else
                                        {
                                            sMeld = "Freischaltnummer erfolgreich";
                                            iTemp = 1;
                                        }
                                    }
                                }
                            }
                        }
                // The outcome and its message are stored before the form closes below.
                iRetCode = iTemp;
                LMeld.Text = sMeld;
            }
            if (iType == 3 && iTemp > 0)
            {
                Close();
            }
            if (iType == 2 && iTemp > 0)
            {
                Close();
            }
            if (iType == 1 && iTemp > 0)
            {
                Close();
            }

            // Every path that reaches this line closes the form, whether or not the checks passed;
            // the conditional closes above do the same for successful results.
            Close();
        }

        /// <summary>
        /// In mode 2 a fresh request number is generated for the preset serial number and verified
        /// against it. It is split on dashes into the boxes when it has exactly four groups. The
        /// local sAN shadows the field, so the field changes only when the user applies. Filling
        /// TBSN4 last with four-character groups triggers the live request-number check in
        /// ChangedText.
        /// </summary>
        private void ButNewNumber_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            string sAN = "";
            string sMeld = "";
            string[] sStr;

            switch (iType)
            {
                case 1:
                    return;

                case 2:
                    if (sSN.Length == 19)
                    {
                        iRet = MakeAN(sSN, ref sAN, ref sMeld);
                        if (iRet == 1)
                        {
                            iRet = oIFMonitor.AN_CheckToSN(sSN, sAN, ref sMeld);
                            if (iRet == 1)
                            {
                                sStr = sAN.Split('-');
                                if (sStr.Length == 4)
                                {
                                    TBSN1.Text = sStr[0];
                                    TBSN2.Text = sStr[1];
                                    TBSN3.Text = sStr[2];
                                    TBSN4.Text = sStr[3];
                                }
                            }
                        }
                    }
                    break;
                case 3:
                    return;
            }
        }
    }
}

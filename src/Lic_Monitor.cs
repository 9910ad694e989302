/*
 * Opens a modal number-entry dialog in one of three modes and shows its return code and numbers in
 * a status label. The serial and request numbers live on this form and pass into and back out of
 * each dialog, so they carry over between calls.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TeltaRex
{
    public partial class Lic_Monitor : Form
    {
        public MainIFMonitor oIFMonitor;
        public DataTable DTSpell = new DataTable();
        public Datasaver oDatasaver;

        /// <summary>
        /// Empty until a dialog returns a value, then sent into and read back from every later
        /// dialog.
        /// </summary>
        public string sSN = "";
        public string sAN = "";

        public Lic_Monitor()
        {
            InitializeComponent();

            oIFMonitor = new MainIFMonitor();
            FillSpell();
            oDatasaver = new Datasaver(this);
        }

        private void FillSpell()
        {
            string[] sSpell = { "Null", "Eins", "Zwei", "Drei", "Vier", "Fünf", "Sechs", "Sieben", "Acht", "Neun",
                                "Anton", "Berta", "Cäsar", "Dora", "Emil", "Friedrich", "Gustav", "Heinrich", "Ida",
                                "Julius", "Kaufmann", "Ludwig", "Martha", "Nordpol", "Otto", "Paula", "Quelle", "Richard",
                                "Samuel", "Theodor", "Ulrich", "Viktor", "Wilhelm", "Xanthippe", "Ypsilon", "Zacharias" };
            string sSign = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            DTSpell.Columns.Add("Sign", typeof(string));
            DTSpell.Columns.Add("Spell1", typeof(string));
            // Row i pairs sSign[i] with sSpell[i], e.g. "A" with "Anton", so both need 36 entries;
            // lengthening sSign alone would index past sSpell.
            for (int i = 0; i < sSign.Length; i++)
            {
                DTSpell.Rows.Add(sSign[i].ToString(), sSpell[i]);
            }
        }

        private void ButSN_Click(object sender, EventArgs e)
        {
            ShowModNummer(1);
        }

        private void ButAN_Click(object sender, EventArgs e)
        {
            ShowModNummer(2);
        }

        private void ButFN_Click(object sender, EventArgs e)
        {
            ShowModNummer(3);
        }

        /// <summary>
        /// The three buttons pass 1, 2 and 3, and only type 3 adds the release and expiry dates to
        /// the status text.
        /// </summary>
        private void ShowModNummer(int iType)
        {
            FrmModNummer oFrm = new FrmModNummer(this);
            string sText = "";

            oFrm.iType = iType;
            oFrm.sSN = sSN;
            oFrm.sAN = sAN;
            oFrm.ShowDialog(this);

            sSN = oFrm.sSN;
            sAN = oFrm.sAN;

            sText = "Rückgabe: " + oFrm.iRetCode;
            sText += "\r\nSeriennummer: " + sSN;
            sText += "\r\nAnforderungsnummer: " + sAN;
            if (iType == 3)
            {
                sText += "\r\nFreigabe: " + oFrm.sFreeDate;
                sText += "\r\nAblauf: " + oFrm.sEndingDate;
            }
            LStatus.Text = sText;
            // ShowDialog does not dispose the form when it closes, so it is released here after
            // its values are read.
            oFrm.Dispose();
        }
    }
}

namespace TeltaRex
{
    partial class FrmModNummer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ButClSN = new System.Windows.Forms.Button();
            this.TBSN4 = new System.Windows.Forms.TextBox();
            this.lTr13 = new System.Windows.Forms.Label();
            this.TBSN1 = new System.Windows.Forms.TextBox();
            this.TBSN3 = new System.Windows.Forms.TextBox();
            this.lTr11 = new System.Windows.Forms.Label();
            this.lTr12 = new System.Windows.Forms.Label();
            this.TBSN2 = new System.Windows.Forms.TextBox();
            this.LMeld = new System.Windows.Forms.Label();
            this.ButExit = new System.Windows.Forms.Button();
            this.ButApplay = new System.Windows.Forms.Button();
            this.ButNewNumber = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ButClSN
            // 
            this.ButClSN.Location = new System.Drawing.Point(314, 3);
            this.ButClSN.Name = "ButClSN";
            this.ButClSN.Size = new System.Drawing.Size(113, 24);
            this.ButClSN.TabIndex = 55;
            this.ButClSN.Text = "< Nummer löschen";
            this.ButClSN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButClSN.UseVisualStyleBackColor = true;
            this.ButClSN.Click += new System.EventHandler(this.ButClSN_Click);
            // 
            // TBSN4
            // 
            this.TBSN4.Font = new System.Drawing.Font("Microsoft Tai Le", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBSN4.Location = new System.Drawing.Point(246, 3);
            this.TBSN4.Name = "TBSN4";
            this.TBSN4.Size = new System.Drawing.Size(60, 24);
            this.TBSN4.TabIndex = 54;
            this.TBSN4.TextChanged += new System.EventHandler(this.TBSN4_TextChanged);
            this.TBSN4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBSN4_KeyPress);
            // 
            // lTr13
            // 
            this.lTr13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lTr13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTr13.Location = new System.Drawing.Point(226, 3);
            this.lTr13.Name = "lTr13";
            this.lTr13.Size = new System.Drawing.Size(20, 24);
            this.lTr13.TabIndex = 53;
            this.lTr13.Text = "-";
            this.lTr13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TBSN1
            // 
            this.TBSN1.Font = new System.Drawing.Font("Microsoft Tai Le", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBSN1.Location = new System.Drawing.Point(6, 3);
            this.TBSN1.Name = "TBSN1";
            this.TBSN1.Size = new System.Drawing.Size(60, 24);
            this.TBSN1.TabIndex = 48;
            this.TBSN1.TextChanged += new System.EventHandler(this.TBSN1_TextChanged);
            this.TBSN1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBSN1_KeyPress);
            // 
            // TBSN3
            // 
            this.TBSN3.Font = new System.Drawing.Font("Microsoft Tai Le", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBSN3.Location = new System.Drawing.Point(166, 3);
            this.TBSN3.Name = "TBSN3";
            this.TBSN3.Size = new System.Drawing.Size(60, 24);
            this.TBSN3.TabIndex = 52;
            this.TBSN3.TextChanged += new System.EventHandler(this.TBSN3_TextChanged);
            this.TBSN3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBSN3_KeyPress);
            // 
            // lTr11
            // 
            this.lTr11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lTr11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTr11.Location = new System.Drawing.Point(66, 3);
            this.lTr11.Name = "lTr11";
            this.lTr11.Size = new System.Drawing.Size(20, 24);
            this.lTr11.TabIndex = 49;
            this.lTr11.Text = "-";
            this.lTr11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lTr12
            // 
            this.lTr12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lTr12.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTr12.Location = new System.Drawing.Point(146, 3);
            this.lTr12.Name = "lTr12";
            this.lTr12.Size = new System.Drawing.Size(20, 24);
            this.lTr12.TabIndex = 51;
            this.lTr12.Text = "-";
            this.lTr12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TBSN2
            // 
            this.TBSN2.Font = new System.Drawing.Font("Microsoft Tai Le", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBSN2.Location = new System.Drawing.Point(86, 3);
            this.TBSN2.Name = "TBSN2";
            this.TBSN2.Size = new System.Drawing.Size(60, 24);
            this.TBSN2.TabIndex = 50;
            this.TBSN2.TextChanged += new System.EventHandler(this.TBSN2_TextChanged);
            this.TBSN2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBSN2_KeyPress);
            // 
            // LMeld
            // 
            this.LMeld.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LMeld.Location = new System.Drawing.Point(6, 30);
            this.LMeld.Name = "LMeld";
            this.LMeld.Size = new System.Drawing.Size(300, 79);
            this.LMeld.TabIndex = 56;
            // 
            // ButExit
            // 
            this.ButExit.Location = new System.Drawing.Point(6, 113);
            this.ButExit.Name = "ButExit";
            this.ButExit.Size = new System.Drawing.Size(75, 23);
            this.ButExit.TabIndex = 57;
            this.ButExit.Text = "Beenden";
            this.ButExit.UseVisualStyleBackColor = true;
            this.ButExit.Click += new System.EventHandler(this.ButExit_Click);
            // 
            // ButApplay
            // 
            this.ButApplay.Location = new System.Drawing.Point(195, 113);
            this.ButApplay.Name = "ButApplay";
            this.ButApplay.Size = new System.Drawing.Size(111, 23);
            this.ButApplay.TabIndex = 58;
            this.ButApplay.Text = "Übernehmen";
            this.ButApplay.UseVisualStyleBackColor = true;
            this.ButApplay.Click += new System.EventHandler(this.ButApplay_Click);
            // 
            // ButNewNumber
            // 
            this.ButNewNumber.Location = new System.Drawing.Point(314, 33);
            this.ButNewNumber.Name = "ButNewNumber";
            this.ButNewNumber.Size = new System.Drawing.Size(111, 29);
            this.ButNewNumber.TabIndex = 59;
            this.ButNewNumber.Text = "<  Neue";
            this.ButNewNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButNewNumber.UseVisualStyleBackColor = true;
            this.ButNewNumber.Click += new System.EventHandler(this.ButNewNumber_Click);
            // 
            // FrmModNummer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(437, 139);
            this.Controls.Add(this.ButNewNumber);
            this.Controls.Add(this.ButApplay);
            this.Controls.Add(this.ButExit);
            this.Controls.Add(this.LMeld);
            this.Controls.Add(this.ButClSN);
            this.Controls.Add(this.TBSN4);
            this.Controls.Add(this.lTr13);
            this.Controls.Add(this.TBSN1);
            this.Controls.Add(this.TBSN3);
            this.Controls.Add(this.lTr11);
            this.Controls.Add(this.lTr12);
            this.Controls.Add(this.TBSN2);
            this.Name = "FrmModNummer";
            this.Text = "FrmModNummer";
            this.Load += new System.EventHandler(this.FrmModNummer_Load);
            this.Shown += new System.EventHandler(this.FrmModNummer_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ButClSN;
        private System.Windows.Forms.TextBox TBSN4;
        private System.Windows.Forms.Label lTr13;
        private System.Windows.Forms.TextBox TBSN1;
        private System.Windows.Forms.TextBox TBSN3;
        private System.Windows.Forms.Label lTr11;
        private System.Windows.Forms.Label lTr12;
        private System.Windows.Forms.TextBox TBSN2;
        private System.Windows.Forms.Label LMeld;
        private System.Windows.Forms.Button ButExit;
        private System.Windows.Forms.Button ButApplay;
        private System.Windows.Forms.Button ButNewNumber;
    }
}

namespace TeltaRex
{
    partial class Lic_Monitor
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
            this.ButSN = new System.Windows.Forms.Button();
            this.ButAN = new System.Windows.Forms.Button();
            this.ButFN = new System.Windows.Forms.Button();
            this.LStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ButSN
            // 
            this.ButSN.Location = new System.Drawing.Point(6, 6);
            this.ButSN.Name = "ButSN";
            this.ButSN.Size = new System.Drawing.Size(130, 23);
            this.ButSN.TabIndex = 0;
            this.ButSN.Text = "Seriennummer";
            this.ButSN.UseVisualStyleBackColor = true;
            this.ButSN.Click += new System.EventHandler(this.ButSN_Click);
            // 
            // ButAN
            // 
            this.ButAN.Location = new System.Drawing.Point(142, 6);
            this.ButAN.Name = "ButAN";
            this.ButAN.Size = new System.Drawing.Size(130, 23);
            this.ButAN.TabIndex = 1;
            this.ButAN.Text = "Anforderungsnummer";
            this.ButAN.UseVisualStyleBackColor = true;
            this.ButAN.Click += new System.EventHandler(this.ButAN_Click);
            // 
            // ButFN
            // 
            this.ButFN.Location = new System.Drawing.Point(278, 6);
            this.ButFN.Name = "ButFN";
            this.ButFN.Size = new System.Drawing.Size(130, 23);
            this.ButFN.TabIndex = 2;
            this.ButFN.Text = "Freischaltnummer";
            this.ButFN.UseVisualStyleBackColor = true;
            this.ButFN.Click += new System.EventHandler(this.ButFN_Click);
            // 
            // LStatus
            // 
            this.LStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LStatus.Location = new System.Drawing.Point(6, 35);
            this.LStatus.Name = "LStatus";
            this.LStatus.Size = new System.Drawing.Size(402, 90);
            this.LStatus.TabIndex = 3;
            // 
            // Lic_Monitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(414, 131);
            this.Controls.Add(this.LStatus);
            this.Controls.Add(this.ButFN);
            this.Controls.Add(this.ButAN);
            this.Controls.Add(this.ButSN);
            this.Name = "Lic_Monitor";
            this.Text = "Lizenz-Monitor";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button ButSN;
        private System.Windows.Forms.Button ButAN;
        private System.Windows.Forms.Button ButFN;
        private System.Windows.Forms.Label LStatus;
    }
}

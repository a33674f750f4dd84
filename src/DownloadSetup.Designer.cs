namespace QuameNo
{
    using System;

    partial class DownloadSetup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSQL = new System.Windows.Forms.Label();
            this.pgbSQL = new System.Windows.Forms.ProgressBar();
            this.bgwSQL = new System.ComponentModel.BackgroundWorker();
            this.pgbCTNet = new System.Windows.Forms.ProgressBar();
            this.lblCTNet = new System.Windows.Forms.Label();
            this.bgwCTNet = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.linkLabel2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.linkLabel1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(525, 73);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(72, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(368, 15);
            this.label5.TabIndex = 5;
            this.label5.Text = "Installation and Trial Support:  1-800-555-0100 Fax: 555-555-0101";
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel2.Location = new System.Drawing.Point(333, 27);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(153, 17);
            this.linkLabel2.TabIndex = 4;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "support@vendor.example";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(237, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 17);
            this.label4.TabIndex = 3;
            this.label4.Text = "Support Email:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(96, 27);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(122, 17);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.vendor.example";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(34, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 17);
            this.label3.TabIndex = 1;
            this.label3.Text = "Website: ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(53, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(410, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "Vendor Company, P.O. Box 100, Springfield, ST - 00000.  USA";
            // 
            // lblSQL
            // 
            this.lblSQL.AutoSize = true;
            this.lblSQL.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSQL.Location = new System.Drawing.Point(12, 162);
            this.lblSQL.Name = "lblSQL";
            this.lblSQL.Size = new System.Drawing.Size(0, 17);
            this.lblSQL.TabIndex = 19;
            // 
            // pgbSQL
            // 
            this.pgbSQL.Location = new System.Drawing.Point(12, 193);
            this.pgbSQL.Name = "pgbSQL";
            this.pgbSQL.Size = new System.Drawing.Size(523, 23);
            this.pgbSQL.TabIndex = 20;
            // 
            // bgwSQL
            // 
            this.bgwSQL.WorkerReportsProgress = true;
            this.bgwSQL.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSQL_DoWork);
            this.bgwSQL.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSQL_RunWorkerCompleted);
            this.bgwSQL.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSQL_ProgressChanged);
            // 
            // pgbCTNet
            // 
            this.pgbCTNet.Location = new System.Drawing.Point(12, 252);
            this.pgbCTNet.Name = "pgbCTNet";
            this.pgbCTNet.Size = new System.Drawing.Size(523, 23);
            this.pgbCTNet.TabIndex = 22;
            // 
            // lblCTNet
            // 
            this.lblCTNet.AutoSize = true;
            this.lblCTNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCTNet.Location = new System.Drawing.Point(12, 221);
            this.lblCTNet.Name = "lblCTNet";
            this.lblCTNet.Size = new System.Drawing.Size(0, 17);
            this.lblCTNet.TabIndex = 21;
            // 
            // bgwCTNet
            // 
            this.bgwCTNet.WorkerReportsProgress = true;
            this.bgwCTNet.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCTNet_DoWork);
            this.bgwCTNet.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCTNet_RunWorkerCompleted);
            this.bgwCTNet.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwCTNet_ProgressChanged);
            // 
            // DownloadSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(547, 437);
            this.Controls.Add(this.pgbCTNet);
            this.Controls.Add(this.lblCTNet);
            this.Controls.Add(this.pgbSQL);
            this.Controls.Add(this.lblSQL);
            this.Controls.Add(this.groupBox1);
            this.Name = "DownloadSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DownloadSetup";
            this.Load += new System.EventHandler(this.DownloadSetup_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadSetup_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSQL;
        private System.Windows.Forms.ProgressBar pgbSQL;
        private System.ComponentModel.BackgroundWorker bgwSQL;
        private System.Windows.Forms.ProgressBar pgbCTNet;
        private System.Windows.Forms.Label lblCTNet;
        private System.ComponentModel.BackgroundWorker bgwCTNet;
    }
}

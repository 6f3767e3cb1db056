namespace RSDownloader2.Forms
{
	partial class FrmMain
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip tlsMain;
		private System.Windows.Forms.ToolStripButton btnAddLinks;
		private System.Windows.Forms.ToolStripButton btnSettings;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnStart;
		private System.Windows.Forms.ToolStripButton btnPause;
		private System.Windows.Forms.ToolStripButton btnCancel;
		private RSDownloader2.Controls.DownloadListView lstDownloads;
		private System.Windows.Forms.ColumnHeader clhFile;
		private System.Windows.Forms.ColumnHeader clhSize;
		private System.Windows.Forms.ColumnHeader clhProgress;
		private System.Windows.Forms.ColumnHeader clhState;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tlsMain = new System.Windows.Forms.ToolStrip();
			this.btnAddLinks = new System.Windows.Forms.ToolStripButton();
			this.btnSettings = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnStart = new System.Windows.Forms.ToolStripButton();
			this.btnPause = new System.Windows.Forms.ToolStripButton();
			this.btnCancel = new System.Windows.Forms.ToolStripButton();
			this.lstDownloads = new RSDownloader2.Controls.DownloadListView();
			this.clhFile = new System.Windows.Forms.ColumnHeader();
			this.clhSize = new System.Windows.Forms.ColumnHeader();
			this.clhProgress = new System.Windows.Forms.ColumnHeader();
			this.clhState = new System.Windows.Forms.ColumnHeader();
			this.tlsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlsMain
			// 
			this.tlsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.btnAddLinks,
									this.btnSettings,
									this.toolStripSeparator1,
									this.btnStart,
									this.btnPause,
									this.btnCancel});
			this.tlsMain.Location = new System.Drawing.Point(0, 0);
			this.tlsMain.Name = "tlsMain";
			this.tlsMain.Size = new System.Drawing.Size(600, 25);
			this.tlsMain.TabIndex = 0;
			// 
			// btnAddLinks
			// 
			this.btnAddLinks.Name = "btnAddLinks";
			this.btnAddLinks.Text = "Add links";
			this.btnAddLinks.Click += new System.EventHandler(this.btnAddLinks_Click);
			// 
			// btnSettings
			// 
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Text = "Settings";
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// btnStart
			// 
			this.btnStart.Name = "btnStart";
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnPause
			// 
			this.btnPause.Name = "btnPause";
			this.btnPause.Text = "Pause";
			this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lstDownloads
			// 
			this.lstDownloads.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.clhFile,
									this.clhSize,
									this.clhProgress,
									this.clhState});
			this.lstDownloads.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstDownloads.FullRowSelect = true;
			this.lstDownloads.GridLines = true;
			this.lstDownloads.Name = "lstDownloads";
			this.lstDownloads.TabIndex = 1;
			this.lstDownloads.UseCompatibleStateImageBehavior = false;
			this.lstDownloads.View = System.Windows.Forms.View.Details;
			// 
			// clhFile
			// 
			this.clhFile.Text = "File";
			this.clhFile.Width = 300;
			// 
			// clhSize
			// 
			this.clhSize.Text = "Size";
			this.clhSize.Width = 90;
			// 
			// clhProgress
			// 
			this.clhProgress.Text = "Progress";
			this.clhProgress.Width = 80;
			// 
			// clhState
			// 
			this.clhState.Text = "State";
			this.clhState.Width = 100;
			// 
			// FrmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 350);
			this.Controls.Add(this.lstDownloads);
			this.Controls.Add(this.tlsMain);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "FrmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RSDownloader2";
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.tlsMain.ResumeLayout(false);
			this.tlsMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

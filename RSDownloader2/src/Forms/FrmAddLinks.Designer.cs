using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace RSDownloader2.Forms {
	partial class FrmAddLinks {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		private Panel pnlLinks;
		private ToolStrip tlsTop;
		private ToolStripButton btnLoad;
		private ToolStripButton btnSave;
		private ToolStripSeparator toolStripSeparator1;
		private GroupBox grpOptions;
		private KryptonLabel lblSave;
		private KryptonLabel lblPassword;
		private ToolStripProgressBar pgbCheckProgress;
		private ContextMenuStrip ctmFavoritePaths;
		private KryptonTextBox txtPassword;
		private KryptonTextBox txtDestination;
		private ButtonSpecAny specBrowse;
		private ButtonSpecAny specGoto;
		private KryptonButton btnAdd;
		private GroupBox groupBox1;
		private KryptonButton btnCheckLinks;
		private RSDownloader2.Controls.DownloadListView lstLinks;
		private ColumnHeader columnHeader1;
		private ColumnHeader clhUrl;
		private ColumnHeader clhSize;
		private ToolStripDropDownButton btnGrabLinks;
		private ToolStripMenuItem rapidshareOnlyToolStripMenuItem;
		private ToolStripMenuItem grabAllLinks;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (FrmAddLinks));
			pnlLinks = new Panel();
			lstLinks = new RSDownloader2.Controls.DownloadListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			clhUrl = new System.Windows.Forms.ColumnHeader();
			clhSize = new System.Windows.Forms.ColumnHeader();
			tlsTop = new ToolStrip();
			btnLoad = new ToolStripButton();
			btnSave = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			pgbCheckProgress = new ToolStripProgressBar();
			btnGrabLinks = new ToolStripDropDownButton();
			rapidshareOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			grabAllLinks = new System.Windows.Forms.ToolStripMenuItem();
			grpOptions = new GroupBox();
			txtDestination = new KryptonTextBox();
			specGoto = new ButtonSpecAny();
			specBrowse = new ButtonSpecAny();
			ctmFavoritePaths = new ContextMenuStrip(components);
			txtPassword = new KryptonTextBox();
			lblSave = new KryptonLabel();
			lblPassword = new KryptonLabel();
			btnAdd = new KryptonButton();
			groupBox1 = new GroupBox();
			btnCheckLinks = new KryptonButton();
			pnlLinks.SuspendLayout();
			tlsTop.SuspendLayout();
			grpOptions.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// pnlLinks
			// 
			pnlLinks.Controls.Add(lstLinks);
			pnlLinks.Location = new System.Drawing.Point(0, 30);
			pnlLinks.Name = "pnlLinks";
			pnlLinks.Size = new System.Drawing.Size(539, 190);
			pnlLinks.TabIndex = 1;
			// 
			// lstLinks
			// 
			lstLinks.CheckBoxes = true;
			lstLinks.Columns.AddRange(new[] {
						this.columnHeader1,
						this.clhUrl,
						this.clhSize});
			lstLinks.Dock = DockStyle.Fill;
			lstLinks.FullRowSelect = true;
			lstLinks.GridLines = true;
			lstLinks.Location = new System.Drawing.Point(0, 0);
			lstLinks.Name = "lstLinks";
			lstLinks.Size = new System.Drawing.Size(539, 190);
			lstLinks.TabIndex = 12;
			lstLinks.UseCompatibleStateImageBehavior = false;
			lstLinks.View = View.Details;
			lstLinks.KeyDown += new KeyEventHandler(this.lstLinks_KeyDown);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "";
			columnHeader1.Width = 31;
			// 
			// clhUrl
			// 
			clhUrl.Text = "URL";
			clhUrl.Width = 365;
			// 
			// clhSize
			// 
			clhSize.Text = "Size";
			clhSize.TextAlign = HorizontalAlignment.Center;
			clhSize.Width = 108;
			// 
			// tlsTop
			// 
			tlsTop.Font = new Font("Segoe UI", 8.25F);
			tlsTop.Items.AddRange(new ToolStripItem[] {
						this.btnLoad,
						this.btnSave,
						this.toolStripSeparator1,
						this.pgbCheckProgress,
						this.btnGrabLinks});
			tlsTop.Location = new System.Drawing.Point(0, 0);
			tlsTop.Name = "tlsTop";
			tlsTop.Size = new System.Drawing.Size(539, 27);
			tlsTop.Stretch = true;
			tlsTop.TabIndex = 2;
			// 
			// btnLoad
			// 
			btnLoad.Alignment = ToolStripItemAlignment.Right;
			btnLoad.Image = ((Image) (resources.GetObject("btnLoad.Image")));
			btnLoad.ImageTransparentColor = Color.Magenta;
			btnLoad.Name = "btnLoad";
			btnLoad.Size = new System.Drawing.Size(52, 24);
			btnLoad.Text = "&Load";
			btnLoad.Click += new EventHandler(this.btnLoad_Click);
			// 
			// btnSave
			// 
			btnSave.Alignment = ToolStripItemAlignment.Right;
			btnSave.Image = ((Image) (resources.GetObject("btnSave.Image")));
			btnSave.ImageTransparentColor = Color.Magenta;
			btnSave.Name = "btnSave";
			btnSave.Size = new System.Drawing.Size(50, 24);
			btnSave.Text = "S&ave";
			btnSave.Click += new EventHandler(this.btnSave_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Alignment = ToolStripItemAlignment.Right;
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
			// 
			// pgbCheckProgress
			// 
			pgbCheckProgress.Alignment = ToolStripItemAlignment.Right;
			pgbCheckProgress.Name = "pgbCheckProgress";
			pgbCheckProgress.Size = new System.Drawing.Size(100, 24);
			// 
			// btnGrabLinks
			// 
			btnGrabLinks.DropDownItems.AddRange(new ToolStripItem[] { rapidshareOnlyToolStripMenuItem, grabAllLinks });
			btnGrabLinks.Image = ((Image)(resources.GetObject("btnGrabLinks.Image")));
			btnGrabLinks.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnGrabLinks.Name = "btnGrabLinks";
			btnGrabLinks.Size = new System.Drawing.Size(140, 24);
			btnGrabLinks.Text = "&Grab from clipboard";
			// 
			// rapidshareOnlyToolStripMenuItem
			// 
			rapidshareOnlyToolStripMenuItem.Name = "rapidshareOnlyToolStripMenuItem";
			rapidshareOnlyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			rapidshareOnlyToolStripMenuItem.Text = "Rapidshare only";
			rapidshareOnlyToolStripMenuItem.Click += new EventHandler(rapidshareOnlyToolStripMenuItem_Click);
			// 
			// grabAllLinks
			// 
			grabAllLinks.Name = "grabAllLinks";
			grabAllLinks.Size = new System.Drawing.Size(164, 22);
			grabAllLinks.Text = "All links";
			grabAllLinks.Click += new EventHandler(grabAllLinks_Click);
			// 
			// grpOptions
			// 
			grpOptions.Controls.Add(txtDestination);
			grpOptions.Controls.Add(txtPassword);
			grpOptions.Controls.Add(lblSave);
			grpOptions.Controls.Add(lblPassword);
			grpOptions.Location = new System.Drawing.Point(0, 223);
			grpOptions.Name = "grpOptions";
			grpOptions.Size = new System.Drawing.Size(412, 107);
			grpOptions.TabIndex = 4;
			grpOptions.TabStop = false;
			// 
			// txtDestination
			// 
			txtDestination.AllowButtonSpecToolTips = true;
			txtDestination.AlwaysActive = false;
			txtDestination.ButtonSpecs.AddRange(new ButtonSpecAny[] { specGoto, specBrowse });
			txtDestination.ContextMenuStrip = ctmFavoritePaths;
			txtDestination.Location = new System.Drawing.Point(8, 35);
			txtDestination.Name = "txtDestination";
			txtDestination.Size = new System.Drawing.Size(378, 24);
			txtDestination.TabIndex = 9;
			// 
			// specGoto
			// 
			specGoto.ExtraText = "";
			specGoto.Image = ((Image)(resources.GetObject("specGoto.Image")));
			specGoto.Text = "";
			specGoto.ToolTipBody = "Open folder in explorer";
			specGoto.UniqueName = "0C655006520747A30C655006520747A3";
			specGoto.Click += new EventHandler(specGoto_Click);
			// 
			// specBrowse
			// 
			specBrowse.ExtraText = "";
			specBrowse.Image = ((Image)(resources.GetObject("specBrowse.Image")));
			specBrowse.Text = "";
			specBrowse.ToolTipBody = "Browse folders";
			specBrowse.UniqueName = "4EE20B71DB9046274EE20B71DB904627";
			specBrowse.Click += new EventHandler(specBrowse_Click);
			// 
			// ctmFavoritePaths
			// 
			ctmFavoritePaths.Name = "ctmFavoritePaths";
			ctmFavoritePaths.Size = new System.Drawing.Size(61, 4);
			// 
			// txtPassword
			// 
			txtPassword.AlwaysActive = false;
			txtPassword.Location = new System.Drawing.Point(6, 80);
			txtPassword.Name = "txtPassword";
			txtPassword.Size = new System.Drawing.Size(164, 22);
			txtPassword.TabIndex = 8;
			// 
			// lblSave
			// 
			lblSave.Location = new System.Drawing.Point(4, 16);
			lblSave.Name = "lblSave";
			lblSave.Size = new System.Drawing.Size(201, 19);
			lblSave.TabIndex = 2;
			lblSave.Text = "Destination (right click for categories!)";
			lblSave.Values.ExtraText = "";
			lblSave.Values.Image = null;
			lblSave.Values.Text = "Destination (right click for categories!)";
			// 
			// lblPassword
			// 
			lblPassword.Location = new System.Drawing.Point(3, 61);
			lblPassword.Name = "lblPassword";
			lblPassword.Size = new System.Drawing.Size(130, 19);
			lblPassword.TabIndex = 1;
			lblPassword.Text = "Password (password.txt)";
			lblPassword.Values.ExtraText = "";
			lblPassword.Values.Image = null;
			lblPassword.Values.Text = "Password (password.txt)";
			// 
			// btnAdd
			// 
			btnAdd.Location = new System.Drawing.Point(6, 61);
			btnAdd.Name = "btnAdd";
			btnAdd.Size = new System.Drawing.Size(111, 37);
			btnAdd.StateCommon.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
			btnAdd.StateCommon.Content.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
			btnAdd.StateCommon.Content.LongText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			btnAdd.TabIndex = 10;
			btnAdd.Text = "Download";
			btnAdd.Values.ExtraText = "";
			btnAdd.Values.Image = ((Image) (resources.GetObject("btnAdd.Values.Image")));
			btnAdd.Values.ImageStates.ImageCheckedNormal = null;
			btnAdd.Values.ImageStates.ImageCheckedPressed = null;
			btnAdd.Values.ImageStates.ImageCheckedTracking = null;
			btnAdd.Values.Text = "Download";
			btnAdd.Click += new EventHandler(this.btnAdd_Click);
			// 
			// groupBox1
			//
			groupBox1.Controls.Add(btnCheckLinks);
			groupBox1.Controls.Add(btnAdd);
			groupBox1.Location = new System.Drawing.Point(418, 223);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(122, 107);
			groupBox1.TabIndex = 12;
			groupBox1.TabStop = false;
			// 
			// btnCheckLinks
			// 
			btnCheckLinks.Location = new System.Drawing.Point(6, 14);
			btnCheckLinks.Name = "btnCheckLinks";
			btnCheckLinks.Size = new System.Drawing.Size(111, 37);
			btnCheckLinks.StateCommon.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
			btnCheckLinks.StateCommon.Content.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
			btnCheckLinks.StateCommon.Content.LongText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			btnCheckLinks.TabIndex = 11;
			btnCheckLinks.Text = "Check links";
			btnCheckLinks.Values.ExtraText = "";
			btnCheckLinks.Values.Image = ((Image) (resources.GetObject("btnCheckLinks.Values.Image")));
			btnCheckLinks.Values.ImageStates.ImageCheckedNormal = null;
			btnCheckLinks.Values.ImageStates.ImageCheckedPressed = null;
			btnCheckLinks.Values.ImageStates.ImageCheckedTracking = null;
			btnCheckLinks.Values.Text = "Check links";
			btnCheckLinks.Click += new EventHandler(this.btnCheckLinks_Click);
			// 
			// FrmAddLinks
			// 
			AutoScaleDimensions = new SizeF(6F, 14F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(539, 337);
			Controls.Add(grpOptions);
			Controls.Add(groupBox1);
			Controls.Add(tlsTop);
			Controls.Add(pnlLinks);
			this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "FrmAddLinks";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Add links";
			Load += new EventHandler(this.FrmAddLinks_Load);
			pnlLinks.ResumeLayout(false);
			tlsTop.ResumeLayout(false);
			tlsTop.PerformLayout();
			grpOptions.ResumeLayout(false);
			grpOptions.PerformLayout();
			groupBox1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}

/*
 * Collects download links into a RapidshareLinkBatch, shows them in a checkable list, and queues
 * the checked ones with a destination folder and password. Links come in from the clipboard (menu
 * or Ctrl+V) or from a text file; each path changes _batch first and then Bind rebuilds the list
 * from it. Checking runs on a worker thread that polls the batch and marshals progress and control
 * state back through Invoke. The destination box's Tag holds the chosen PathFavorite or null,
 * which decides whether a colour goes with the queued links.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Threading;
using RSDownloader2.Config;
using RSDownloader2.Controls;
using RSDownloader2.Rapidshare;
using ComponentFactory.Krypton.Toolkit;

namespace RSDownloader2.Forms {
	public partial class FrmAddLinks : LocalizingForm {
		#region Variable declaration

		/// <summary>
		/// Signature used with Invoke so the worker thread can toggle the controls on the UI
		/// thread.
		/// </summary>
		private delegate void dlgEnableGUI(bool enable);

		private delegate void dlgUpdateProgressBar(int newValue, int maxProgress);

		/// <summary>
		/// Single source for the list's contents; Bind clears lstLinks and refills it from this
		/// batch.
		/// </summary>
		private readonly RapidshareLinkBatch _batch = new RapidshareLinkBatch();

		#endregion

		#region Window construction and disposal

		public FrmAddLinks() {
			InitializeComponent();
			LoadCategories();
		}

		private void LoadCategories() {
			// Any failure reading the favourites is swallowed, so the form still opens with an
			// empty or partial category menu.
			try {
				foreach (PathFavorite favorite in Program.CurrentConfiguration.FavoritePaths) {
					//Show Categories in ContextMenu
					ToolStripMenuItem item = new ToolStripMenuItem(favorite.Title, null, CategoryClicked);
					// The menu item carries its PathFavorite so CategoryClicked can recover it
					// from the sender.
					item.Tag = favorite;
					ctmFavoritePaths.Items.Add(item);
				}
			}
			catch {}
		}

		public void CategoryClicked(object sender, EventArgs args) {
			// Copies the path into the text box and puts the favourite in the Tag, so that its
			// colour is applied to the links queued to it.
			txtDestination.Tag = ((ToolStripMenuItem) sender).Tag;
			txtDestination.Text = ((PathFavorite) txtDestination.Tag).Path;
		}

		#endregion

		#region Own functions

		/// <summary>
		/// Turns off every input that could change the batch or start another action while a check
		/// is running.
		/// </summary>
		private void EnableGUI(bool enable) {
			if (enable) {
				Cursor = Cursors.Default;
			}
			else {
				Cursor = Cursors.WaitCursor;
			}

			btnAdd.Enabled = enable;
			btnCheckLinks.Enabled = enable;
			btnGrabLinks.Enabled = enable;
			btnLoad.Enabled = enable;
			btnSave.Enabled = enable;
			lstLinks.Enabled = enable;
		}

		private void GrabLinks(bool allLinks) {
			// Does nothing when the clipboard holds no text.
			if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)) {
				GrabLinks(Clipboard.GetDataObject().GetData(DataFormats.Text).ToString(), allLinks);
			}
		}

		private void GrabLinks(string text, bool allLinks) {
			_batch.GrabLinks(text, allLinks);
			Bind();
		}

		private void CheckLinks() {
			// The Checking flag keeps a second worker thread from starting while one is still
			// running.
			if (_batch.Checking == false) {
				Invoke(new dlgEnableGUI(EnableGUI), new object[]{false});
				Thread t = new Thread(CheckLinksThread);
				t.Start();
			}
		}

		private void CheckLinksThread() {
			// Runs on the worker thread. While Checking stays true, the bar shows Checked of Total
			// every 100 ms; afterwards it is forced full (100 of 100) and the controls are enabled
			// again.
			_batch.PerformChecking();

			while (_batch.Checking) {
				tlsTop.Invoke(new dlgUpdateProgressBar(UpdateProgressBar), _batch.Checked, _batch.Total);
				Thread.Sleep(100);
			}
			tlsTop.Invoke(new dlgUpdateProgressBar(UpdateProgressBar), 100, 100);
			Invoke(new dlgEnableGUI(EnableGUI), new object[]{true});
		}

		private void UpdateProgressBar(int newProgress, int maxProgress) {
			// Maximum is set before Value: going from a maximum of 100 to values 150 of 200,
			// setting Value first would fall outside the old range and throw.
			pgbCheckProgress.Maximum = maxProgress;
			pgbCheckProgress.Value = newProgress;
		}

		private void AddLinksToQueue() {
			//Add the links
			foreach (RapidshareLinkListViewItem item in lstLinks.Items) {
				if (item.Checked) {
					RapidshareLink link = new RapidshareLink(item.RapidshareLink.Url, txtDestination.Text);
					link.Password = txtPassword.Text;
					// With no favourite chosen the link is queued without a colour; otherwise the
					// favourite's ItemColorHtml is passed along.
					if (txtDestination.Tag == null) {
						RapidshareConnection.AddLink(link);
					}
					else {
						RapidshareConnection.AddLink(link, ((PathFavorite) txtDestination.Tag).ItemColorHtml);
					}
				}
			}
		}

		private void Bind() {
			lstLinks.Items.Clear();
			foreach (KeyValuePair<string, RapidshareLink> link in _batch.DictionaryLinks) {
				lstLinks.Items.Add(new RapidshareLinkListViewItem(link.Value, lstLinks));
			}
		}

		private void LoadFile() {
			try {
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.DefaultExt = ".txt";
				ofd.AddExtension = true;
				ofd.Filter = "Text file (*.txt)|*.txt|All files (*.*)|*.*";
				ofd.ShowDialog();

				// FileName stays empty when the dialog is cancelled. Loaded links go in by URL
				// through _batch.AddLink and the list is rebuilt once at the end.
				if (ofd.FileName != "") {
					foreach (RapidshareLink link in RapidshareLinkBatch.LoadLinksFromFile(ofd.FileName)) {
						_batch.AddLink(link.Url);
					}
					Bind();
				}
			}
			catch (Exception e) {
				Trace.WriteLine("Could not select links file to load." + "@" + e);
			}
		}

		private void SaveFile() {
			try {
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.DefaultExt = ".txt";
				sfd.AddExtension = true;
				sfd.Filter = "Text file (*.txt)|*.txt|All files (*.*)|*.*";
				sfd.ShowDialog();

				StringBuilder sb = new StringBuilder();
				if (sfd.FileName != "") {
					foreach (RapidshareLink link in _batch.Links) {
						// Keeps links that work or have not been checked yet (null) and drops
						// those known not to work; each is written through its ToString on its own
						// line.
						if (link.IsWorking == true || link.IsWorking == null) {
							sb.Append(link + Environment.NewLine);
						}
					}

					File.WriteAllText(sfd.FileName, sb.ToString());
				}
			}
			catch (Exception e) {
				Trace.WriteLine("Could not save download links." + "@" + e);
			}
		}

		private void SelectSaveFolder() {
			try {
				using (FolderBrowserDialog fbd = new FolderBrowserDialog()) {
					fbd.ShowDialog();

					if (fbd.SelectedPath != "") {
						txtDestination.Text = fbd.SelectedPath;
						// A browsed folder is not a favourite, so the Tag is cleared and no colour
						// is applied.
						txtDestination.Tag = null;
					}
				}
			}
			catch (Exception e) {
				Trace.WriteLine("Could not select download folder." + "@" + e);
			}
		}

		private void LoadConfiguration() {
			txtDestination.Text = Program.CurrentConfiguration.Destination;
		}

		//Catch any general exception because streamwriter tends to throw none displayble exceptions
		private void WritePassword() {
			FileStream fs = null;
			try {
				// Appends the password as one line to passwords.txt in the destination folder; an
				// empty password writes nothing. The stream is closed in finally even if the write
				// fails.
				if (txtPassword.Text != "") {
					fs = new FileStream(Path.Combine(txtDestination.Text, "passwords.txt"), FileMode.Append, FileAccess.Write);
					TextWriter streamWriter = new StreamWriter(fs);
					streamWriter.WriteLine(txtPassword.Text);
					streamWriter.Flush();
				}
			}
			catch (Exception e) {
				Trace.WriteLine("Could not write password file." + "@" + e);
			}
			finally {
				if (fs != null) {
					fs.Close();
				}
			}
		}

		#endregion

		#region GUI Events

		private void btnSave_Click(object sender, EventArgs e) {
			SaveFile();
		}

		private void btnLoad_Click(object sender, EventArgs e) {
			LoadFile();
		}

		private void btnAdd_Click(object sender, EventArgs e) {
			// Order matters: the connection must be up and the folder must exist before the
			// password is written, the links are queued and the form closes.
			if (Program.RapidshareConnection.State != Rapidshare.Enums.RapidshareConnectionState.CONNECTED) {
				MessageBox.Show("You are not logged in! Please restart the application and enter your credentials.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (txtDestination.Text != "" && Directory.Exists(txtDestination.Text)) {
				WritePassword();
				AddLinksToQueue();
				Close();
			}
			else {
				MessageBox.Show("An invalid directory was entered!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				txtDestination.Focus();
			}
		}

		private void FrmAddLinks_Load(object sender, EventArgs e) {
			LoadConfiguration();
		}

		private void lstLinks_KeyDown(object sender, KeyEventArgs e) {
			// Ctrl+V grabs only Rapidshare links, Delete removes the selection, Ctrl+A selects
			// every row.
			if (e.Control && e.KeyCode == Keys.V) {
				GrabLinks(false);
			}
			if (e.KeyCode == Keys.Delete) {
				DeleteSelected();
			}
			if (e.Control && e.KeyCode == Keys.A) {
				SelectAll();
			}
		}

		protected void SelectAll() {
			foreach (ListViewItem item in lstLinks.Items) {
				item.Selected = true;
			}
		}

		protected void DeleteSelected() {
			foreach (RapidshareLinkListViewItem item in lstLinks.SelectedItems) {
				// Removing from the batch as well as the list keeps a later Bind from bringing the
				// link back.
				_batch.RemoveLink(item.Url);
				item.Remove();
			}
		}

		private void specBrowse_Click(object sender, EventArgs e) {
			SelectSaveFolder();
		}

		private static void GotoFolder(string folder) {
			if (folder != "") {
				try {
					// Handing a folder path to Process.Start opens it in the shell; errors, such
					// as a missing folder, are only traced.
					Process.Start(folder);
				}
				catch (Exception e) {
					Trace.WriteLine("Could not go to folder " + folder + "@" + e);
				}
			}
		}

		private void specGoto_Click(object sender, EventArgs e) {
			GotoFolder(txtDestination.Text);
		}

		private void btnCheckLinks_Click(object sender, EventArgs e) {
			CheckLinks();
		}

		private void rapidshareOnlyToolStripMenuItem_Click(object sender, EventArgs e) {
			// false limits the grab to Rapidshare links; the handler below passes true to take all
			// links.
			GrabLinks(false);
			Bind();
		}

		private void grabAllLinks_Click(object sender, EventArgs e) {
			GrabLinks(true);
			Bind();
		}

		#endregion

		#region Localization

		public override void Localize() {
			// Translates the control texts in one pass first, then sets tool strip items, column
			// headers and button-spec tooltips by key one at a time.
			base.Localize();
			LocMan.TranslateControlTexts(this);
			btnSave.Text = LocMan.Translate("FrmAddLinks_btnSave_text");
			btnSave.ToolTipText = LocMan.Translate("FrmAddLinks_btnSave_tooltiptext");
			btnLoad.Text = LocMan.Translate("FrmAddLinks_btnLoad_text");
			btnLoad.ToolTipText = LocMan.Translate("FrmAddLinks_btnLoad_tooltiptext");
			btnGrabLinks.Text = LocMan.Translate("FrmAddLinks_btnGrabLinks_text");
			btnGrabLinks.ToolTipText = LocMan.Translate("FrmAddLinks_btnGrabLinks_tooltiptext");
			grabAllLinks.Text = LocMan.Translate("FrmAddLinks_grabAllLinks_text");
			grabAllLinks.ToolTipText = LocMan.Translate("FrmAddLinks_grabAllLinks_tooltiptext");
			rapidshareOnlyToolStripMenuItem.Text = LocMan.Translate("FrmAddLinks_rapidshareOnlyToolStripMenuItem_text");
			rapidshareOnlyToolStripMenuItem.ToolTipText = LocMan.Translate("FrmAddLinks_rapidshareOnlyToolStripMenuItem_tooltiptext");
			clhUrl.Text = LocMan.Translate("FrmAddLinks_clhUrl_text");
			clhSize.Text = LocMan.Translate("FrmAddLinks_clhSize_text");
			specBrowse.ToolTipBody = LocMan.Translate("FrmAddLinks_specBrowse_tooltiptext");
			specGoto.ToolTipBody = LocMan.Translate("FrmAddLinks_specGoto_tooltiptext");
		}

		#endregion
	}
}

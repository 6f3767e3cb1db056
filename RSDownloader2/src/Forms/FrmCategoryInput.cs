using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace RSDownloader2.Forms
{
	/// <summary>
	/// Asks for the name of a new category. CategoryName stays empty when the dialog is cancelled.
	/// </summary>
	public class FrmCategoryInput : KryptonForm
	{
		private readonly KryptonTextBox txtName = new KryptonTextBox();
		private string _categoryName = "";

		public FrmCategoryInput()
		{
			KryptonButton btnOk = new KryptonButton();
			KryptonButton btnCancel = new KryptonButton();
			txtName.Name = "txtName";
			txtName.SetBounds(8, 8, 200, 22);
			btnOk.Name = "btnOk";
			btnOk.SetBounds(8, 38, 96, 25);
			btnOk.Values.Text = "OK";
			btnOk.DialogResult = DialogResult.OK;
			btnCancel.Name = "btnCancel";
			btnCancel.SetBounds(112, 38, 96, 25);
			btnCancel.Values.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { txtName, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new Size(216, 71);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "FrmCategoryInput";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Category name";
		}

		/// <summary>
		/// The name that was entered, or "" when the dialog was cancelled.
		/// </summary>
		public string CategoryName
		{
			get { return _categoryName; }
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			_categoryName = (DialogResult == DialogResult.OK) ? txtName.Text.Trim() : "";
		}
	}
}

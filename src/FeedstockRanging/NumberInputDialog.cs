using System;
using System.Drawing;
using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// A dialog asking for one number, with OK and Cancel. OK closes it only when Accept takes the
	/// text; otherwise Accept's message is shown and the dialog stays open.
	/// </summary>
	public abstract class NumberInputDialog : Form
	{
		private Label lblValue;
		private TextBox txtValue;
		private Button btnOK;
		private Button btnCancel;

		protected NumberInputDialog(string labelText, string title, string value)
		{
			InitializeComponent();
			lblValue.Text = labelText;
			Text = title;
			txtValue.Text = value;
		}

		/// <summary>
		/// Keeps the value the text gives and returns null, or returns the message refusing it.
		/// </summary>
		protected abstract string Accept(string text);

		private void InitializeComponent()
		{
			lblValue = new Label();
			txtValue = new TextBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			//
			// lblValue
			//
			lblValue.Location = new Point(12, 15);
			lblValue.Size = new Size(150, 20);
			//
			// txtValue
			//
			txtValue.Location = new Point(165, 12);
			txtValue.Size = new Size(80, 20);
			//
			// btnOK
			//
			btnOK.Location = new Point(89, 48);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			//
			// btnCancel
			//
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(170, 48);
			btnCancel.Text = "Cancel";
			//
			// NumberInputDialog
			//
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(257, 83);
			Controls.Add(lblValue);
			Controls.Add(txtValue);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string message = Accept(txtValue.Text);
			if (message != null)
			{
				MessageBox.Show(this, message);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}

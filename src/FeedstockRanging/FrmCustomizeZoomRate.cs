using System;
using System.Drawing;
using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// Asks for a chart zoom rate in percent; ZoomRate gives it as a factor (1.0 is 100%). OK is
	/// refused while the rate is not a number above zero.
	/// </summary>
	public class FrmCustomizeZoomRate : Form
	{
		private Label lblZoomRate;
		private TextBox txtZoomRate;
		private Button btnOK;
		private Button btnCancel;
		private double zoomRate;

		public FrmCustomizeZoomRate(double currentZoomRate)
		{
			InitializeComponent();
			zoomRate = currentZoomRate;
			txtZoomRate.Text = (currentZoomRate * 100).ToString();
		}

		public double ZoomRate
		{
			get { return zoomRate; }
		}

		private void InitializeComponent()
		{
			lblZoomRate = new Label();
			txtZoomRate = new TextBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			//
			// lblZoomRate
			//
			lblZoomRate.Location = new Point(12, 15);
			lblZoomRate.Size = new Size(150, 20);
			lblZoomRate.Text = "Zoom rate (%):";
			//
			// txtZoomRate
			//
			txtZoomRate.Location = new Point(165, 12);
			txtZoomRate.Size = new Size(80, 20);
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
			// FrmCustomizeZoomRate
			//
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(257, 83);
			Controls.Add(lblZoomRate);
			Controls.Add(txtZoomRate);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FrmCustomizeZoomRate";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Customize Zoom Rate";
			ResumeLayout(false);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			double value;
			if (!double.TryParse(txtZoomRate.Text, out value) || value <= 0)
			{
				MessageBox.Show(this, Strings.Zoomratecannotbelessthanorequalzero);
				return;
			}
			zoomRate = value / 100;
			DialogResult = DialogResult.OK;
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// Asks for the number of items shown in one chart page. OK is refused while the value is not a
	/// whole number of at least 1.
	/// </summary>
	public class frmNumberOfItemsInChart : Form
	{
		private Label lblNumOfItems;
		private TextBox txtNumOfItems;
		private Button btnOK;
		private Button btnCancel;
		private int numOfItemsInCharts;

		public frmNumberOfItemsInChart(int numberOfItems)
		{
			InitializeComponent();
			numOfItemsInCharts = numberOfItems;
			txtNumOfItems.Text = numberOfItems.ToString();
		}

		public int NumOfItemsInCharts
		{
			get { return numOfItemsInCharts; }
		}

		private void InitializeComponent()
		{
			lblNumOfItems = new Label();
			txtNumOfItems = new TextBox();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			//
			// lblNumOfItems
			//
			lblNumOfItems.Location = new Point(12, 15);
			lblNumOfItems.Size = new Size(150, 20);
			lblNumOfItems.Text = "Number of items in chart:";
			//
			// txtNumOfItems
			//
			txtNumOfItems.Location = new Point(165, 12);
			txtNumOfItems.Size = new Size(80, 20);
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
			// frmNumberOfItemsInChart
			//
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(257, 83);
			Controls.Add(lblNumOfItems);
			Controls.Add(txtNumOfItems);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmNumberOfItemsInChart";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Number Of Items in Chart";
			ResumeLayout(false);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			int value;
			if (!int.TryParse(txtNumOfItems.Text, out value) || value < 1)
			{
				MessageBox.Show(this, Strings.InvalidInputExc);
				return;
			}
			numOfItemsInCharts = value;
			DialogResult = DialogResult.OK;
		}
	}
}

/*
 * Lets the user pick a line's numbers on a RouletteChooser and set its Green On count from 0 to
 * 10000. The caller sets Selections and GreenOn before showing the dialog, then reads them back
 * after it closes with OK.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Roulette
{
	// Dialog for adding or editing a line: its numbers, picked on the table, and its Green On count
	public class LineDialog : System.Windows.Forms.Form
	{
		private RouletteChooser mChooser;
		private System.Windows.Forms.Label mGreenOnLabel;
		private System.Windows.Forms.NumericUpDown mGreenOnNumber;
		private System.Windows.Forms.Button mOKButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.ComponentModel.Container components = null;

		public LineDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mChooser = new RouletteChooser();
			this.mGreenOnLabel = new System.Windows.Forms.Label();
			this.mGreenOnNumber = new System.Windows.Forms.NumericUpDown();
			this.mOKButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.mGreenOnNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// mChooser
			// 
			this.mChooser.AllowMouse = true;
			this.mChooser.Location = new System.Drawing.Point(8, 8);
			this.mChooser.Name = "mChooser";
			this.mChooser.Size = new System.Drawing.Size(262, 384);
			this.mChooser.TabIndex = 0;
			// 
			// mGreenOnLabel
			// 
			this.mGreenOnLabel.Location = new System.Drawing.Point(8, 400);
			this.mGreenOnLabel.Name = "mGreenOnLabel";
			this.mGreenOnLabel.Size = new System.Drawing.Size(64, 20);
			this.mGreenOnLabel.TabIndex = 1;
			this.mGreenOnLabel.Text = "Green On:";
			this.mGreenOnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mGreenOnNumber
			// 
			this.mGreenOnNumber.Location = new System.Drawing.Point(80, 400);
			this.mGreenOnNumber.Maximum = new System.Decimal(new int[] {10000, 0, 0, 0});
			this.mGreenOnNumber.Name = "mGreenOnNumber";
			this.mGreenOnNumber.Size = new System.Drawing.Size(56, 20);
			this.mGreenOnNumber.TabIndex = 2;
			// 
			// mOKButton
			// 
			this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOKButton.Location = new System.Drawing.Point(120, 432);
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.Size = new System.Drawing.Size(72, 24);
			this.mOKButton.TabIndex = 3;
			this.mOKButton.Text = "OK";
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Location = new System.Drawing.Point(198, 432);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size(72, 24);
			this.mCancelButton.TabIndex = 4;
			this.mCancelButton.Text = "Cancel";
			// 
			// LineDialog
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(278, 464);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mCancelButton,
																		  this.mOKButton,
																		  this.mGreenOnNumber,
																		  this.mGreenOnLabel,
																		  this.mChooser});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LineDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Line";
			((System.ComponentModel.ISupportInitialize)(this.mGreenOnNumber)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// The numbers of the line, sorted
		public ArrayList Selections
		{
			get { return mChooser.Selections; }
			set
			{
				// The chooser is cleared first, so assigning a list replaces the marked numbers
				// rather than adding to them.
				mChooser.ClearSelection();
				foreach (RouletteWindow.RouletteValues val in value)
				{
					mChooser.AddSelection(val, Color.Green);
				}
			}
		}

		// How many spins without a hit before the line comes on
		public int GreenOn
		{
			get { return (int)mGreenOnNumber.Value; }
			// NumericUpDown throws ArgumentOutOfRangeException for a value outside 0 to 10000.
			set { mGreenOnNumber.Value = value; }
		}
	}
}

/*
 * Asks with one check box whether the spin history should be printed. The caller sets
 * PrintSpinHistory, shows the form, and reads the property back on OK.
 */
using System.Windows.Forms;

namespace Roulette
{
	// Dialog for the print options
	public class PrintOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox mPrintHistoryCheck;
		private System.Windows.Forms.Button mOKButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.ComponentModel.Container components = null;

		public PrintOptions()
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
			this.mPrintHistoryCheck = new System.Windows.Forms.CheckBox();
			this.mOKButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mPrintHistoryCheck
			// 
			this.mPrintHistoryCheck.Location = new System.Drawing.Point(8, 8);
			this.mPrintHistoryCheck.Name = "mPrintHistoryCheck";
			this.mPrintHistoryCheck.Size = new System.Drawing.Size(160, 20);
			this.mPrintHistoryCheck.TabIndex = 0;
			this.mPrintHistoryCheck.Text = "Print spin history";
			// 
			// mOKButton
			// 
			this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOKButton.Location = new System.Drawing.Point(16, 40);
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.Size = new System.Drawing.Size(72, 24);
			this.mOKButton.TabIndex = 1;
			this.mOKButton.Text = "OK";
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Location = new System.Drawing.Point(96, 40);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size(72, 24);
			this.mCancelButton.TabIndex = 2;
			this.mCancelButton.Text = "Cancel";
			// 
			// PrintOptions
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(176, 72);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mCancelButton,
																		  this.mOKButton,
																		  this.mPrintHistoryCheck});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Options";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads the check box directly, so after Cancel it still holds whatever the user left
		/// ticked.
		/// </summary>
		public bool PrintSpinHistory
		{
			get { return mPrintHistoryCheck.Checked; }
			set { mPrintHistoryCheck.Checked = value; }
		}
	}
}

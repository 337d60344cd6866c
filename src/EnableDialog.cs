/*
 * Collects a name and a license key. The OK and Cancel buttons carry DialogResult values and are
 * the form's AcceptButton and CancelButton, so Enter or Escape closes the form, and the caller
 * then reads the two strings.
 */
using System.Windows.Forms;

namespace Roulette
{
	// Dialog asking for the name and license key that enable the full version
	public class EnableDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label mNameLabel;
		private System.Windows.Forms.TextBox mNameText;
		private System.Windows.Forms.Label mKeyLabel;
		private System.Windows.Forms.TextBox mKeyText;
		private System.Windows.Forms.Button mOKButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.ComponentModel.Container components = null;

		public EnableDialog()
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
			this.mNameLabel = new System.Windows.Forms.Label();
			this.mNameText = new System.Windows.Forms.TextBox();
			this.mKeyLabel = new System.Windows.Forms.Label();
			this.mKeyText = new System.Windows.Forms.TextBox();
			this.mOKButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mNameLabel
			// 
			this.mNameLabel.Location = new System.Drawing.Point(8, 8);
			this.mNameLabel.Name = "mNameLabel";
			this.mNameLabel.Size = new System.Drawing.Size(72, 20);
			this.mNameLabel.TabIndex = 0;
			this.mNameLabel.Text = "Name:";
			this.mNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mNameText
			// 
			this.mNameText.Location = new System.Drawing.Point(88, 8);
			this.mNameText.Name = "mNameText";
			this.mNameText.Size = new System.Drawing.Size(184, 20);
			this.mNameText.TabIndex = 1;
			this.mNameText.Text = "";
			// 
			// mKeyLabel
			// 
			this.mKeyLabel.Location = new System.Drawing.Point(8, 36);
			this.mKeyLabel.Name = "mKeyLabel";
			this.mKeyLabel.Size = new System.Drawing.Size(72, 20);
			this.mKeyLabel.TabIndex = 2;
			this.mKeyLabel.Text = "License Key:";
			this.mKeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mKeyText
			// 
			this.mKeyText.Location = new System.Drawing.Point(88, 36);
			this.mKeyText.Name = "mKeyText";
			this.mKeyText.Size = new System.Drawing.Size(184, 20);
			this.mKeyText.TabIndex = 3;
			this.mKeyText.Text = "";
			// 
			// mOKButton
			// 
			this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOKButton.Location = new System.Drawing.Point(120, 68);
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.Size = new System.Drawing.Size(72, 24);
			this.mOKButton.TabIndex = 4;
			this.mOKButton.Text = "OK";
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Location = new System.Drawing.Point(200, 68);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size(72, 24);
			this.mCancelButton.TabIndex = 5;
			this.mCancelButton.Text = "Cancel";
			// 
			// EnableDialog
			// 
			this.AcceptButton = this.mOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(280, 100);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mCancelButton,
																		  this.mOKButton,
																		  this.mKeyText,
																		  this.mKeyLabel,
																		  this.mNameText,
																		  this.mNameLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnableDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enable License";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the text box contents as typed, which may be empty; this form does not check the
		/// name or the key.
		/// </summary>
		public string NameString
		{
			get { return mNameText.Text; }
		}

		public string KeyString
		{
			get { return mKeyText.Text; }
		}
	}
}

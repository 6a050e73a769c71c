using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using ConstructionDataManager.Helper;

namespace ConstructionDataManager
{
	/// <summary>
	/// Summary description for AboutForm.
	/// </summary>
  public class AboutForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label lblAlrinor;
    private System.Windows.Forms.PictureBox picAlrinor;
    private System.Windows.Forms.Label lblVersion;
		/// <summary>
		/// Dispose checks components for null before disposing it, and the shown
		/// InitializeComponent never assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;
    private System.Windows.Forms.Button btnClose;

		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// get assembly imformation
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			
			// Only Major.Minor.Build is shown; the revision part of the assembly version is left
			// out.
			Version v = currentAssembly.GetName().Version;
			lblVersion.Text = ("Version " + v.Major.ToString() + "." + v.Minor.ToString() + "." + v.Build.ToString());
			// Runs after InitializeComponent, so the designer title "About" is already set and is
			// passed to the text lookup.
			ChangeLanguage();
		}

		/// <summary>
		/// Controls sit at fixed pixel positions in a 266×296 client area. The picture and icon are
		/// loaded from the form's resources, and lblVersion gets its text from the constructor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
      this.lblAlrinor = new System.Windows.Forms.Label();
      this.picAlrinor = new System.Windows.Forms.PictureBox();
      this.lblVersion = new System.Windows.Forms.Label();
      this.btnClose = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.picAlrinor)).BeginInit();
      this.SuspendLayout();
      // 
      // lblAlrinor
      // 
      this.lblAlrinor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblAlrinor.Location = new System.Drawing.Point(0, 24);
      this.lblAlrinor.Name = "lblAlrinor";
      this.lblAlrinor.Size = new System.Drawing.Size(264, 16);
      this.lblAlrinor.TabIndex = 0;
      this.lblAlrinor.Text = "© 2013 Alrinor Valleren AG";
      this.lblAlrinor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // picAlrinor
      // 
      this.picAlrinor.Cursor = System.Windows.Forms.Cursors.Hand;
      this.picAlrinor.Image = ((System.Drawing.Image)(resources.GetObject("picAlrinor.Image")));
      this.picAlrinor.Location = new System.Drawing.Point(44, 64);
      this.picAlrinor.Name = "picAlrinor";
      this.picAlrinor.Size = new System.Drawing.Size(178, 114);
      this.picAlrinor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picAlrinor.TabIndex = 1;
      this.picAlrinor.TabStop = false;
      this.picAlrinor.Click += new System.EventHandler(this.picAlrinor_Click);
      // 
      // lblVersion
      // 
      this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblVersion.Location = new System.Drawing.Point(50, 192);
      this.lblVersion.Name = "lblVersion";
      this.lblVersion.Size = new System.Drawing.Size(166, 16);
      this.lblVersion.TabIndex = 2;
      this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // btnClose
      // 
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(184, 264);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 3;
      this.btnClose.Text = "Close";
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // AboutForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.Color.White;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(266, 296);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.lblVersion);
      this.Controls.Add(this.picAlrinor);
      this.Controls.Add(this.lblAlrinor);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "AboutForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "About";
      ((System.ComponentModel.ISupportInitialize)(this.picAlrinor)).EndInit();
      this.ResumeLayout(false);

    }
		#region dispose and language
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void ChangeLanguage()
		{
			this.Text = ConstructionDataManager.Helper.Language.GetText("AB_HEADER", this.Text);
		}
		#endregion
		private void picAlrinor_Click(object sender, System.EventArgs e)
    {
      try
      {
				// Any exception from starting the process is caught below and shown to the user.
				Process.Start(Constants.aboutHomepage);
      }
      catch(Exception ec)
			{
				string strError= ConstructionDataManager.Helper.Language.GetText("E_ERROR", "Error");
				// The full exception text, including the stack trace, is shown to the user.
				MessageBox.Show(this, ec.ToString(), strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void btnClose_Click(object sender, System.EventArgs e)
    {
      // btnClose is also the form's CancelButton, so Escape closes the dialog too.
      this.Close();
    }
  }
}

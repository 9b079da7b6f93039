/*
 * Walks the user through an unlock sequence inside one form, using a registration panel, a payment
 * panel and a confirmation panel that the designer lays out side by side. Next trims and validates
 * the registration text boxes. If every check passes, it moves the payment panel onto the
 * registration panel's spot and swaps their visibility. Unlock Program sends the registration
 * fields through ManageRegistrationWebService. When that call returns true and the agreement box
 * is ticked, it shows the personalised bill, sets Manager.IsFeaturesEnabled and asks
 * Manager.MainForm, if set, to recheck its features.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Chart
{
	/// <summary>
	/// Summary description for FormUnlockDemo.
	/// </summary>
	public class FormUnlockDemo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelRegistrationInfo;
		private System.Windows.Forms.Label labelEnterUserInfo;
		private System.Windows.Forms.TextBox textBoxFirstName;
		private System.Windows.Forms.Label labelFirstName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxLastName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxStreetAddress;
		private System.Windows.Forms.TextBox textBoxCity;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.TextBox textBoxState;
		private System.Windows.Forms.Label labelZipCode;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxMyAddress;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button buttonUnlockProgram;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panelUnlockProgram;
		private System.Windows.Forms.Panel panelConfirmation;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxZipCode;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelErrorFirstName;
		private System.Windows.Forms.Label labelErrorLastName;
		private System.Windows.Forms.Label labelErrorEmail;
		private System.Windows.Forms.Label labelErrorAddress;
		private System.Windows.Forms.Label labelErrorCity;
		private System.Windows.Forms.Label labelErrorState;
		private System.Windows.Forms.Label labelErrorZipCode;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormUnlockDemo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelRegistrationInfo = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.labelErrorZipCode = new System.Windows.Forms.Label();
			this.labelErrorState = new System.Windows.Forms.Label();
			this.labelErrorCity = new System.Windows.Forms.Label();
			this.labelErrorAddress = new System.Windows.Forms.Label();
			this.labelErrorEmail = new System.Windows.Forms.Label();
			this.labelErrorLastName = new System.Windows.Forms.Label();
			this.labelErrorFirstName = new System.Windows.Forms.Label();
			this.labelZipCode = new System.Windows.Forms.Label();
			this.textBoxZipCode = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxState = new System.Windows.Forms.TextBox();
			this.buttonNext = new System.Windows.Forms.Button();
			this.textBoxCity = new System.Windows.Forms.TextBox();
			this.textBoxStreetAddress = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxLastName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelFirstName = new System.Windows.Forms.Label();
			this.textBoxFirstName = new System.Windows.Forms.TextBox();
			this.labelEnterUserInfo = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.panelUnlockProgram = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.buttonUnlockProgram = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.textBoxMyAddress = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panelConfirmation = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panelRegistrationInfo.SuspendLayout();
			this.panelUnlockProgram.SuspendLayout();
			this.panelConfirmation.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRegistrationInfo
			// 
			this.panelRegistrationInfo.Controls.Add(this.label4);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorZipCode);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorState);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorCity);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorAddress);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorEmail);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorLastName);
			this.panelRegistrationInfo.Controls.Add(this.labelErrorFirstName);
			this.panelRegistrationInfo.Controls.Add(this.labelZipCode);
			this.panelRegistrationInfo.Controls.Add(this.textBoxZipCode);
			this.panelRegistrationInfo.Controls.Add(this.label5);
			this.panelRegistrationInfo.Controls.Add(this.textBoxState);
			this.panelRegistrationInfo.Controls.Add(this.buttonNext);
			this.panelRegistrationInfo.Controls.Add(this.textBoxCity);
			this.panelRegistrationInfo.Controls.Add(this.textBoxStreetAddress);
			this.panelRegistrationInfo.Controls.Add(this.label3);
			this.panelRegistrationInfo.Controls.Add(this.textBoxEmail);
			this.panelRegistrationInfo.Controls.Add(this.label2);
			this.panelRegistrationInfo.Controls.Add(this.textBoxLastName);
			this.panelRegistrationInfo.Controls.Add(this.label1);
			this.panelRegistrationInfo.Controls.Add(this.labelFirstName);
			this.panelRegistrationInfo.Controls.Add(this.textBoxFirstName);
			this.panelRegistrationInfo.Controls.Add(this.labelEnterUserInfo);
			this.panelRegistrationInfo.Controls.Add(this.label9);
			this.panelRegistrationInfo.Location = new System.Drawing.Point(8, 32);
			this.panelRegistrationInfo.Name = "panelRegistrationInfo";
			this.panelRegistrationInfo.Size = new System.Drawing.Size(488, 376);
			this.panelRegistrationInfo.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(48, 312);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(416, 23);
			this.label4.TabIndex = 23;
			this.label4.Text = "* Note - Your registration information will not be shared with any other company" +
				".";
			// 
			// labelErrorZipCode
			// 
			this.labelErrorZipCode.ForeColor = System.Drawing.Color.Red;
			this.labelErrorZipCode.Location = new System.Drawing.Point(200, 264);
			this.labelErrorZipCode.Name = "labelErrorZipCode";
			this.labelErrorZipCode.Size = new System.Drawing.Size(144, 16);
			this.labelErrorZipCode.TabIndex = 22;
			this.labelErrorZipCode.Text = "*Zip code is required.";
			this.labelErrorZipCode.Visible = false;
			// 
			// labelErrorState
			// 
			this.labelErrorState.ForeColor = System.Drawing.Color.Red;
			this.labelErrorState.Location = new System.Drawing.Point(200, 232);
			this.labelErrorState.Name = "labelErrorState";
			this.labelErrorState.Size = new System.Drawing.Size(144, 16);
			this.labelErrorState.TabIndex = 21;
			this.labelErrorState.Text = "*State is required.";
			this.labelErrorState.Visible = false;
			// 
			// labelErrorCity
			// 
			this.labelErrorCity.ForeColor = System.Drawing.Color.Red;
			this.labelErrorCity.Location = new System.Drawing.Point(200, 208);
			this.labelErrorCity.Name = "labelErrorCity";
			this.labelErrorCity.Size = new System.Drawing.Size(144, 16);
			this.labelErrorCity.TabIndex = 20;
			this.labelErrorCity.Text = "*City is required.";
			this.labelErrorCity.Visible = false;
			// 
			// labelErrorAddress
			// 
			this.labelErrorAddress.ForeColor = System.Drawing.Color.Red;
			this.labelErrorAddress.Location = new System.Drawing.Point(336, 176);
			this.labelErrorAddress.Name = "labelErrorAddress";
			this.labelErrorAddress.Size = new System.Drawing.Size(144, 16);
			this.labelErrorAddress.TabIndex = 19;
			this.labelErrorAddress.Text = "*Street Address is required.";
			this.labelErrorAddress.Visible = false;
			// 
			// labelErrorEmail
			// 
			this.labelErrorEmail.ForeColor = System.Drawing.Color.Red;
			this.labelErrorEmail.Location = new System.Drawing.Point(216, 144);
			this.labelErrorEmail.Name = "labelErrorEmail";
			this.labelErrorEmail.Size = new System.Drawing.Size(136, 16);
			this.labelErrorEmail.TabIndex = 18;
			this.labelErrorEmail.Text = "*Email is required.";
			this.labelErrorEmail.Visible = false;
			// 
			// labelErrorLastName
			// 
			this.labelErrorLastName.ForeColor = System.Drawing.Color.Red;
			this.labelErrorLastName.Location = new System.Drawing.Point(216, 120);
			this.labelErrorLastName.Name = "labelErrorLastName";
			this.labelErrorLastName.Size = new System.Drawing.Size(136, 16);
			this.labelErrorLastName.TabIndex = 17;
			this.labelErrorLastName.Text = "*Last Name is required.";
			this.labelErrorLastName.Visible = false;
			// 
			// labelErrorFirstName
			// 
			this.labelErrorFirstName.ForeColor = System.Drawing.Color.Red;
			this.labelErrorFirstName.Location = new System.Drawing.Point(216, 88);
			this.labelErrorFirstName.Name = "labelErrorFirstName";
			this.labelErrorFirstName.Size = new System.Drawing.Size(136, 16);
			this.labelErrorFirstName.TabIndex = 16;
			this.labelErrorFirstName.Text = "*First Name is required.";
			this.labelErrorFirstName.Visible = false;
			// 
			// labelZipCode
			// 
			this.labelZipCode.Location = new System.Drawing.Point(32, 264);
			this.labelZipCode.Name = "labelZipCode";
			this.labelZipCode.Size = new System.Drawing.Size(56, 23);
			this.labelZipCode.TabIndex = 15;
			this.labelZipCode.Text = "Zip Code";
			this.labelZipCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxZipCode
			// 
			this.textBoxZipCode.BackColor = System.Drawing.Color.Yellow;
			this.textBoxZipCode.Location = new System.Drawing.Point(96, 264);
			this.textBoxZipCode.Name = "textBoxZipCode";
			this.textBoxZipCode.Size = new System.Drawing.Size(100, 20);
			this.textBoxZipCode.TabIndex = 14;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.SystemColors.HighlightText;
			this.label5.Location = new System.Drawing.Point(48, 232);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 23);
			this.label5.TabIndex = 13;
			this.label5.Text = "State";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxState
			// 
			this.textBoxState.BackColor = System.Drawing.Color.Yellow;
			this.textBoxState.Location = new System.Drawing.Point(96, 232);
			this.textBoxState.Name = "textBoxState";
			this.textBoxState.Size = new System.Drawing.Size(100, 20);
			this.textBoxState.TabIndex = 12;
			// 
			// buttonNext
			// 
			this.buttonNext.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.buttonNext.Location = new System.Drawing.Point(176, 344);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex = 20;
			this.buttonNext.Text = "Next";
			this.buttonNext.UseVisualStyleBackColor = false;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// textBoxCity
			// 
			this.textBoxCity.BackColor = System.Drawing.Color.Yellow;
			this.textBoxCity.Location = new System.Drawing.Point(96, 208);
			this.textBoxCity.Name = "textBoxCity";
			this.textBoxCity.Size = new System.Drawing.Size(100, 20);
			this.textBoxCity.TabIndex = 10;
			// 
			// textBoxStreetAddress
			// 
			this.textBoxStreetAddress.BackColor = System.Drawing.Color.Yellow;
			this.textBoxStreetAddress.Location = new System.Drawing.Point(96, 176);
			this.textBoxStreetAddress.Name = "textBoxStreetAddress";
			this.textBoxStreetAddress.Size = new System.Drawing.Size(232, 20);
			this.textBoxStreetAddress.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 176);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 23);
			this.label3.TabIndex = 7;
			this.label3.Text = "Street Address";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.BackColor = System.Drawing.Color.Yellow;
			this.textBoxEmail.Location = new System.Drawing.Point(96, 144);
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(100, 20);
			this.textBoxEmail.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Email ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxLastName
			// 
			this.textBoxLastName.BackColor = System.Drawing.Color.Yellow;
			this.textBoxLastName.Location = new System.Drawing.Point(96, 112);
			this.textBoxLastName.Name = "textBoxLastName";
			this.textBoxLastName.Size = new System.Drawing.Size(100, 20);
			this.textBoxLastName.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Last Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelFirstName
			// 
			this.labelFirstName.Location = new System.Drawing.Point(24, 80);
			this.labelFirstName.Name = "labelFirstName";
			this.labelFirstName.Size = new System.Drawing.Size(64, 23);
			this.labelFirstName.TabIndex = 2;
			this.labelFirstName.Text = "First Name";
			this.labelFirstName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxFirstName
			// 
			this.textBoxFirstName.BackColor = System.Drawing.Color.Yellow;
			this.textBoxFirstName.Location = new System.Drawing.Point(96, 80);
			this.textBoxFirstName.Name = "textBoxFirstName";
			this.textBoxFirstName.Size = new System.Drawing.Size(100, 20);
			this.textBoxFirstName.TabIndex = 1;
			// 
			// labelEnterUserInfo
			// 
			this.labelEnterUserInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelEnterUserInfo.Location = new System.Drawing.Point(32, 8);
			this.labelEnterUserInfo.Name = "labelEnterUserInfo";
			this.labelEnterUserInfo.Size = new System.Drawing.Size(240, 48);
			this.labelEnterUserInfo.TabIndex = 0;
			this.labelEnterUserInfo.Text = "Please enter your registration information";
			this.labelEnterUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(48, 208);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 16);
			this.label9.TabIndex = 9;
			this.label9.Text = "City";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(0, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(100, 23);
			this.label15.TabIndex = 0;
			// 
			// panelUnlockProgram
			// 
			this.panelUnlockProgram.Controls.Add(this.label7);
			this.panelUnlockProgram.Controls.Add(this.buttonUnlockProgram);
			this.panelUnlockProgram.Controls.Add(this.checkBox1);
			this.panelUnlockProgram.Controls.Add(this.textBoxMyAddress);
			this.panelUnlockProgram.Controls.Add(this.label6);
			this.panelUnlockProgram.Location = new System.Drawing.Point(520, 40);
			this.panelUnlockProgram.Name = "panelUnlockProgram";
			this.panelUnlockProgram.Size = new System.Drawing.Size(424, 344);
			this.panelUnlockProgram.TabIndex = 1;
			this.panelUnlockProgram.Visible = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(24, 304);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(384, 32);
			this.label7.TabIndex = 5;
			this.label7.Text = "*If the program did not unlock then send an email to support@vendor.example and do not s" +
				"end your payment until the problem is resolved.";
			// 
			// buttonUnlockProgram
			// 
			this.buttonUnlockProgram.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.buttonUnlockProgram.Location = new System.Drawing.Point(160, 264);
			this.buttonUnlockProgram.Name = "buttonUnlockProgram";
			this.buttonUnlockProgram.Size = new System.Drawing.Size(112, 23);
			this.buttonUnlockProgram.TabIndex = 4;
			this.buttonUnlockProgram.Text = "Unlock Program";
			this.buttonUnlockProgram.UseVisualStyleBackColor = false;
			this.buttonUnlockProgram.Click += new System.EventHandler(this.buttonUnlockProgram_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBox1.ForeColor = System.Drawing.Color.DarkOliveGreen;
			this.checkBox1.Location = new System.Drawing.Point(64, 232);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(352, 24);
			this.checkBox1.TabIndex = 3;
			this.checkBox1.Text = "I agree to send the payment to the above address.";
			// 
			// textBoxMyAddress
			// 
			this.textBoxMyAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMyAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxMyAddress.Location = new System.Drawing.Point(64, 136);
			this.textBoxMyAddress.Multiline = true;
			this.textBoxMyAddress.Name = "textBoxMyAddress";
			this.textBoxMyAddress.Size = new System.Drawing.Size(296, 80);
			this.textBoxMyAddress.TabIndex = 2;
			this.textBoxMyAddress.Text = "100 Sample Street\r\nSpringfield ST 00000\r\n\r\nMake checks payable to: Jane Doe";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(32, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(368, 96);
			this.label6.TabIndex = 1;
			this.label6.Text = "The cost of this program is $19.95.  If you agree to send a check of this amount " +
				"to the email below then you may unlock all of the features.";
			// 
			// panelConfirmation
			// 
			this.panelConfirmation.Controls.Add(this.textBox1);
			this.panelConfirmation.Controls.Add(this.label8);
			this.panelConfirmation.Location = new System.Drawing.Point(40, 440);
			this.panelConfirmation.Name = "panelConfirmation";
			this.panelConfirmation.Size = new System.Drawing.Size(424, 288);
			this.panelConfirmation.TabIndex = 2;
			this.panelConfirmation.Visible = false;
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox1.Location = new System.Drawing.Point(48, 144);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(296, 80);
			this.textBox1.TabIndex = 3;
			this.textBox1.Text = "100 Sample Street\r\nSpringfield ST 00000\r\n\r\nMake checks payable to: Jane Doe";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(24, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(368, 96);
			this.label8.TabIndex = 2;
			this.label8.Text = "Thank you for agreeing to send your payment ($19.95) to the below address.  You s" +
				"hould now have access to all of the features of the program.";
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.buttonClose.Location = new System.Drawing.Point(416, 8);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// FormUnlockDemo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.HighlightText;
			this.ClientSize = new System.Drawing.Size(1264, 746);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.panelConfirmation);
			this.Controls.Add(this.panelUnlockProgram);
			this.Controls.Add(this.panelRegistrationInfo);
			this.Name = "FormUnlockDemo";
			this.Text = "FormUnlockDemo";
			this.Load += new System.EventHandler(this.FormUnlockDemo_Load);
			this.panelRegistrationInfo.ResumeLayout(false);
			this.panelRegistrationInfo.PerformLayout();
			this.panelUnlockProgram.ResumeLayout(false);
			this.panelUnlockProgram.PerformLayout();
			this.panelConfirmation.ResumeLayout(false);
			this.panelConfirmation.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormUnlockDemo_Load(object sender, System.EventArgs e)
		{
			// The designer's client size of 1264 by 746 holds all three panels side by side; 500
			// by 450 shows just the area around the registration panel at the top left.
			this.Width = 500;
			this.Height = 450;
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			if (isValid())
			{
				// The payment panel is placed off to the right at design time, at x=520. Copying
				// the registration panel's location puts it where the user was already looking.
				panelUnlockProgram.Location = panelRegistrationInfo.Location;
				panelRegistrationInfo.Visible = false;
				panelUnlockProgram.Visible = true;
			}
		}

		private bool isValid()
		{
			// Trims every text box on the registration panel in place first, so input made only of
			// spaces becomes empty and fails the length checks below.
			foreach(Control control in panelRegistrationInfo.Controls)
			{
				if (control is TextBox)
				{
					control.Text = control.Text.Trim();
				}
			}
			
			// Each hasLength call sits before the && so it always runs, and every empty field gets
			// its red label in one pass. For example, with city and email empty, both labels show
			// and the result is false. Writing retVal && hasLength(...) would stop at the first
			// failure and leave later labels stale.
			bool retVal;
			retVal =	hasLength(textBoxCity, labelErrorCity);
			retVal = hasLength(textBoxEmail, labelErrorEmail) && retVal;
			retVal = hasLength(textBoxFirstName, labelErrorFirstName) && retVal;
			retVal = hasLength(textBoxLastName, labelErrorLastName) && retVal;
			retVal = hasLength(textBoxMyAddress, labelErrorAddress) && retVal;
			retVal = hasLength(textBoxState, labelErrorState) && retVal;
			retVal = hasLength(textBoxStreetAddress, labelErrorAddress) && retVal;
			retVal = hasLength(textBoxZipCode, labelErrorZipCode) && retVal;
			retVal = hasLength(textBoxCity, labelErrorCity) && retVal;
			
			return retVal;
		}

		/// <summary>
		/// Sets the error label's visibility to match the result, so a field filled in since the
		/// last attempt loses its old message. Returns true only for non-empty text.
		/// </summary>
		private bool hasLength(TextBox textBox, Label errorMessage)
		{
			if (textBox.Text.Length == 0)
			{
				errorMessage.Visible = true;
				return false;
			}
			errorMessage.Visible = false;
			return true;
		}

		private void buttonUnlockProgram_Click(object sender, System.EventArgs e)
		{
			// The service call is made before the check box is read. The next step runs only when
			// the box is ticked and Register returned true.
			ManageRegistrationWebService webService = new ManageRegistrationWebService();
			bool retVal = webService.Register(
				textBoxFirstName.Text,
				textBoxLastName.Text,
				textBoxEmail.Text,
				textBoxStreetAddress.Text,
				textBoxCity.Text,
				textBoxState.Text,
				textBoxZipCode.Text);

			if (checkBox1.Checked)
			{
				if (retVal)
				{
					// The confirmation panel is moved into place here, but displayBill is what the
					// user sees next: it shows the bill dialog and then closes this form.
					panelConfirmation.Location = panelUnlockProgram.Location;
					panelUnlockProgram.Visible = false;
					displayBill();
					// Runs after displayBill returns, which means after the bill dialog is
					// dismissed, or straight away if displayBill hit an exception.
					Manager.IsFeaturesEnabled = true;

					// The null check skips the feature refresh when no main form has been set.
					if (Manager.MainForm != null)
						Manager.MainForm.CheckFeatures();
				}
			}
		}

		private void displayBill()
		{
			// Reads the Bill.rtf template from the working directory and fills in its markers. It
			// saves the result as BillPersonal.rtf and then shows it in FormPrintBill.
			System.IO.StreamReader sr = null;
			
			// If opening, reading or writing a file throws, control goes to the empty catch: no
			// dialog appears and this form stays open.
			try
			{
				sr = System.IO.File.OpenText("Bill.rtf");
				
				FormPrintBill formPrintBill = new FormPrintBill();
				String billText = sr.ReadToEnd();
				sr.Close();

				// Replace substitutes every occurrence of each marker; a marker missing from the
				// template leaves the text unchanged.
				billText = billText.Replace("<DATE>", DateTime.Now.ToLongDateString());
				billText = billText.Replace("<FIRSTNAME>", textBoxFirstName.Text);
				billText = billText.Replace("<LASTNAME>", textBoxLastName.Text);
				billText = billText.Replace("<REGCODE>", Manager.Finger);

				formPrintBill.TextToPrint = billText;

				// Passing false as the append flag overwrites any BillPersonal.rtf left from an
				// earlier run.
				System.IO.StreamWriter sw = new System.IO.StreamWriter("BillPersonal.rtf", false);
				sw.Write(billText);
				sw.Close();
				
				// ShowDialog blocks until the bill window is dismissed, so this form closes only
				// afterward.
				formPrintBill.ShowDialog(this);
				this.Close();
			}
			catch
			{
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// The Close button sits on the form itself rather than on a panel, so it stays
			// reachable whichever panel is showing.
			Close();
		}
	}
}

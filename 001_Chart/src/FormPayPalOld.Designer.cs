namespace Chart
{
    partial class FormPayPalOld
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelPay = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.buttonPay = new System.Windows.Forms.Button();
            this.panelWebServiceError = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.panelContactingWebService = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelPay.SuspendLayout();
            this.panelWebServiceError.SuspendLayout();
            this.panelContactingWebService.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPay
            // 
            this.panelPay.Controls.Add(this.textBox1);
            this.panelPay.Controls.Add(this.textBoxMessage);
            this.panelPay.Controls.Add(this.buttonPay);
            this.panelPay.Location = new System.Drawing.Point(22, 45);
            this.panelPay.Name = "panelPay";
            this.panelPay.Size = new System.Drawing.Size(512, 310);
            this.panelPay.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(32, 16);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(403, 98);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = "The premium features cost $19.95.  We use PayPal to collect this payment.  You can use any major credit card to make this payment.  No PayPal account is required.";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMessage.Location = new System.Drawing.Point(32, 171);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(403, 98);
            this.textBoxMessage.TabIndex = 3;
            this.textBoxMessage.Text = "After clicking \"Pay Now\" and completing the pay submittal the program's premium features will be unlocked.";
            this.textBoxMessage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonPay
            // 
            this.buttonPay.Location = new System.Drawing.Point(176, 133);
            this.buttonPay.Name = "buttonPay";
            this.buttonPay.Size = new System.Drawing.Size(117, 23);
            this.buttonPay.TabIndex = 0;
            this.buttonPay.Text = "Pay Now";
            this.buttonPay.UseVisualStyleBackColor = true;
            this.buttonPay.Click += new System.EventHandler(this.buttonPay_Click);
            // 
            // panelWebServiceError
            // 
            this.panelWebServiceError.Controls.Add(this.textBox2);
            this.panelWebServiceError.Location = new System.Drawing.Point(558, 75);
            this.panelWebServiceError.Name = "panelWebServiceError";
            this.panelWebServiceError.Size = new System.Drawing.Size(512, 126);
            this.panelWebServiceError.TabIndex = 1;
            this.panelWebServiceError.Visible = false;
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new System.Drawing.Point(50, 28);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(403, 86);
            this.textBox2.TabIndex = 4;
            this.textBox2.Text = "The premium features cost $19.95.  However our web service is down and we can not handle the payment at this time. ";
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panelContactingWebService
            // 
            this.panelContactingWebService.Controls.Add(this.label1);
            this.panelContactingWebService.Location = new System.Drawing.Point(558, 229);
            this.panelContactingWebService.Name = "panelContactingWebService";
            this.panelContactingWebService.Size = new System.Drawing.Size(531, 126);
            this.panelContactingWebService.TabIndex = 2;
            this.panelContactingWebService.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Maroon;
            this.label1.Location = new System.Drawing.Point(108, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(378, 31);
            this.label1.TabIndex = 5;
            this.label1.Text = "Contacting Web Service . . .";
            // 
            // FormPayPalOld
            // 
            this.ClientSize = new System.Drawing.Size(976, 596);
            this.Controls.Add(this.panelContactingWebService);
            this.Controls.Add(this.panelWebServiceError);
            this.Controls.Add(this.panelPay);
            this.Name = "FormPayPal";
            this.Load += new System.EventHandler(this.FormPayPal_Load);
            this.Load += new System.EventHandler(this.FormPayPal_Load_1);
            this.Shown += new System.EventHandler(this.FormPayPal_Shown);
            this.panelPay.ResumeLayout(false);
            this.panelPay.PerformLayout();
            this.panelWebServiceError.ResumeLayout(false);
            this.panelWebServiceError.PerformLayout();
            this.panelContactingWebService.ResumeLayout(false);
            this.panelContactingWebService.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelPay;
        private System.Windows.Forms.Button buttonPay;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panelWebServiceError;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Panel panelContactingWebService;
        private System.Windows.Forms.Label label1;
    }
}

/*
 * A payment dialog that first shows a waiting panel, then in its Shown handler contacts the web
 * service through Manager and shows either the pay panel or the error panel, depending on
 * Manager.IsWebServiceConnected. Clicking Pay builds a PayPal URL from app settings, opens it in a
 * modal browser form, asks the main form to recheck features and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ChartLib;
using System.Configuration;
using System.Threading;
using System.Web;
using System.Web.UI.WebControls;
using ProxyServer;
using StockLib;

namespace Chart
{
    public partial class FormPayPalOld : Form
    {
        

        public FormPayPalOld()
        {
            InitializeComponent();
        }



    

       

        
        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void buttonUnlock_Click(object sender, EventArgs e)
        {

            


        }

        private void buttonPay_Click(object sender, EventArgs e)
        {
            FormWebBrowser fwb = new FormWebBrowser();

            PayPalPayment pp = new PayPalPayment();

            // AppSettings returns null for any key missing from the config file.
            pp.PayPalSite = ConfigurationManager.AppSettings["PayPalSite"];
            pp.ItemName = "Virtual Stock Trader";
            pp.ItemNumber = "1234";
            pp.SuccessfulURL = ConfigurationManager.AppSettings["SuccessfulURL"];
            pp.FailedURL = ConfigurationManager.AppSettings["FailedURL"];
            pp.MyEmailAddress = ConfigurationManager.AppSettings["MyEmailAddress"];
            pp.Cost = "19.95";
            pp.Finger = Manager.Finger;

            fwb.WebURL = pp.GetPayPaLURL();

            // ShowDialog blocks until the browser form closes, so the feature check below runs
            // only after the user leaves it.
            fwb.ShowDialog(this);

           
            Application.DoEvents();

            // DoEvents lets the new text paint before the blocking feature check.
            textBoxMessage.Text = "Contacting web service to unlock program, please wait.";
            Application.DoEvents();

            // check to see if you completed the transation.
            Manager.MainForm.CheckFeatures();

            this.Close();

        }

        private void FormPayPal_Load(object sender, EventArgs e)
        {
            // Only the waiting panel is visible at first display. The 577x414 size crops the
            // right-hand area, where the designer places the other two panels.
            panelPay.Visible = false;
            panelWebServiceError.Visible = false;
            this.panelContactingWebService.Visible = true;

            // the main and PayPal panel's are located in the same location on the form.             
            panelContactingWebService.Location = this.panelPay.Location;

            Size = new Size(577, 414); 
        }

        private void FormPayPal_Shown(object sender, EventArgs e)
        {
            // DoEvents flushes pending paints so the waiting panel is drawn before
            // ContactWebService blocks the UI thread.
            Application.DoEvents();

            Thread.Sleep(500);

            Manager.ContactWebService(this, false);

            panelContactingWebService.Visible = false;
            panelPay.Visible = true;

            Application.DoEvents();

            if (!Manager.IsWebServiceConnected)
            {
                panelPay.Visible = false;
                panelWebServiceError.Visible = true;

                // The error panel takes panelPay's spot, since its designer location falls outside
                // the shrunken form.
                panelWebServiceError.Location = this.panelPay.Location;
            }           
        }


        private void FormPayPal_Load_1(object sender, EventArgs e)
        {

        }
                
    }
}

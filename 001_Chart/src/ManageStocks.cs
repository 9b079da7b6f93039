/*
 * Dialog for editing the shared symbol list Manager.Symbols. A list box is bound to the list, a
 * text box with an Add button appends a symbol, Remove deletes the selected one, and Close
 * dismisses the dialog. After each change the list box is rebound and the owning Form1 is told to
 * reload its own symbol list, so the dialog needs a Form1 as its owner. Errors from adding and
 * removing are shown in a message box instead of being thrown on.
 */
namespace Chart
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    /// <summary>
    /// Summary description for WatchList.
    /// </summary>
    public class ManageStocks : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lstStocks;
        private System.Windows.Forms.TextBox txtAddStock;
        private System.Windows.Forms.Button btnAddStock;
        private System.Windows.Forms.Button btnRemove;
        private bool _nonLetter = false;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.Container components = null;

        private BlockBadUserInput _blockBadUserInput = new BlockBadUserInput();

        public ManageStocks()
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
            this.lstStocks = new System.Windows.Forms.ListBox();
            this.txtAddStock = new System.Windows.Forms.TextBox();
            this.btnAddStock = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstStocks
            // 
            this.lstStocks.Location = new System.Drawing.Point(8, 8);
            this.lstStocks.Name = "lstStocks";
            this.lstStocks.Size = new System.Drawing.Size(136, 160);
            this.lstStocks.TabIndex = 0;
            // 
            // txtAddStock
            // 
            this.txtAddStock.Location = new System.Drawing.Point(8, 192);
            this.txtAddStock.Name = "txtAddStock";
            this.txtAddStock.Size = new System.Drawing.Size(136, 20);
            this.txtAddStock.TabIndex = 1;
            this.txtAddStock.Text = "";
            // 
            // btnAddStock
            // 
            this.btnAddStock.Location = new System.Drawing.Point(160, 192);
            this.btnAddStock.Name = "btnAddStock";
            this.btnAddStock.Size = new System.Drawing.Size(64, 24);
            this.btnAddStock.TabIndex = 2;
            this.btnAddStock.Text = "Add";
            this.btnAddStock.Click += new System.EventHandler(this.btnAddStock_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(160, 8);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(64, 24);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(208, 232);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(56, 24);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ManageStocks
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(266, 263);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddStock);
            this.Controls.Add(this.txtAddStock);
            this.Controls.Add(this.lstStocks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ManageStocks";
            this.Text = "Add/Remove Stock Symbols";
            this.Load += new System.EventHandler(this.ManageStocks_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void ManageStocks_Load(object sender, System.EventArgs e)
        {
            try
            {
                loadListBox();
            }
            catch(Exception ex)
            {
                throw ex;
            }
		
        }

        private void loadListBox()
        {
            // Assigning the same list object to DataSource again would not rebind, so the source
            // is cleared first to make the ListBox show additions and removals.
            this.lstStocks.DataSource = null;
            // Brings the list's binding position back inside a list that has just shrunk.
            ((CurrencyManager)this.BindingContext[Manager.Symbols]).Refresh();
            this.lstStocks.DataSource = Manager.Symbols;
        }

        private void btnAddStock_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Upper-casing and trimming make " msft" and "MSFT" the same symbol.
                string newSymbol = this.txtAddStock.Text.ToUpper().Trim();
                // A blank text box adds nothing.
                if(newSymbol.Length == 0)
                {
                    return;
                }
                // A duplicate raises an exception that the catch below turns into a message box,
                // so the list is left unchanged.
                if(Manager.Symbols.Contains(newSymbol))
                {
                    throw new Exception("Symbol alread exists");
                }
                Manager.Symbols.Add(newSymbol);
                loadListBox();
                // The symbol is already added at this point, so a failure when refreshing the
                // owner still leaves the symbol in the list.
                Form1 newOwner = (Form1)this.Owner;
                newOwner.LoadSymbolListBox();
                // The box is cleared only after a successful add, so a rejected entry stays for
                // correction.
                this.txtAddStock.Text = "";
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected, and then nothing is removed.
                if(this.lstStocks.SelectedIndex == -1)
                {
                    return;
                }
                string symbolToRemove = ((string)this.lstStocks.SelectedItem).ToUpper().Trim();
                Manager.Symbols.Remove(symbolToRemove);
                loadListBox();
                Form1 newOwner = (Form1)this.Owner;
                newOwner.LoadSymbolListBox();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }


    }
}

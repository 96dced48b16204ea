using System;
using KMain;

namespace _840HXL_Controller
{
    /// <summary>
    /// Shows the program's name and its version.
    /// </summary>
    public partial class About : KForm
    {
        public About()
        {
            InitializeComponent();
            Text = "About " + FrmMain.PRODUCT_NAME;
            lblProduct.Text = FrmMain.PRODUCT_NAME;
            lblVersion.Text = "Version " + typeof(About).Assembly.GetName().Version;
        }
    }
}

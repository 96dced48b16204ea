/*
 * Adds to the main form's partial class a delegate type for methods that take no arguments and
 * return nothing.
 */
using System.Windows.Forms;
using KMain;
using KMain.KControls;
using KMain.KUtility;
using System.IO.Ports;
using EDIDManager;
using EDIDManager.Tools;

namespace _840HXL_Controller
{
    /// <summary>
    /// 主視窗
    /// </summary>
    public partial class FrmMain : KForm
    {
        /// <summary>
        /// Nested in FrmMain, so code outside the form refers to it as FrmMain.threadCallback.
        /// </summary>
        public delegate void threadCallback();
    }
}

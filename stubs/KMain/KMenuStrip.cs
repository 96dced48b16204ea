// Stand-in for the KMain control library (not available here): plain menu strip.
using System.Windows.Forms;

namespace KMain.KControls
{
    public class KMenuStrip : MenuStrip
    {
    }
}

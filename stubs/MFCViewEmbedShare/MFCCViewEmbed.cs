// Stand-in for the host's MFCViewEmbedShare library, which embeds a form into a window of the
// host program. Here the form stays a top-level window: the parent handle is kept, nothing is embedded.
using System;
using System.Windows.Forms;

namespace MFCViewEmbedShare
{
    /// <summary>A form shown for a host window; IntPtr.Zero when there is none.</summary>
    public class MFCCViewEmbed : Form
    {
        protected IntPtr parentWindow;

        public MFCCViewEmbed(IntPtr parent)
        {
            parentWindow = parent;
        }
    }
}

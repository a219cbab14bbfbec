using System;
using System.Windows.Forms;

namespace BlockConverter
{
    internal sealed partial class AboutHelper
    {
        /// <summary>
        /// The private constructor keeps the class from being created; its members are used
        /// statically, for example ShowAbout.
        /// </summary>
        private AboutHelper()
        {
        }

        internal static void ShowAbout(IntPtr owner)
        {
            string texto = AppInfo.ProductTitle + AppInfo.ProductVersion + "\n" + AppInfo.HostVersionRange + "\n\n"
                + Messages.MSG_progDescrp + "\n\n" + AppInfo.Copyright + "\n" + AppInfo.WebsiteUrl + "\n" + AppInfo.SupportEmail;
            MessageBox.Show(new OwnerWindow(owner), texto, AppInfo.ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private sealed class OwnerWindow : IWin32Window
        {
            internal OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}

/*
 * Implements that interface under its own COM GUID: a click sorts the pages in the active page's
 * section, and every event is accepted without action.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OneNoteAddin;
using Microsoft.Office.Interop.OneNote;

namespace SortPagesAddin
{
    [Guid("0443F17E-83E8-4fa3-9AEF-15746F44E892")]

    public class AddInSample : IOneNoteAddIn
    {
        #region IOneNoteAddIn Members

            public bool OnClick([System.Runtime.InteropServices.In] string strActivePageID)
            {
                // The constructor looks up the section that holds the page, and run then loads,
                // sorts and writes back that section's pages.
                SortPagesNameSpace.SortPages sortPages = new SortPagesNameSpace.SortPages(strActivePageID);
                sortPages.run();
                return true;
            }


            public bool OnEvent([System.Runtime.InteropServices.In] OneNoteAddIn_Event evt, [System.Runtime.InteropServices.In] string strParameter)
            {
                return true;
            }
        #endregion
    }
}

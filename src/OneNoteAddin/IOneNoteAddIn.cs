/*
 * Declares the COM interface that an add-in exposes to OneNote, identified by the GUID on its
 * attribute.
 */
namespace OneNoteAddin
{
    #region Interface Declarations
    [System.Runtime.InteropServices.ComImportAttribute,
    System.Runtime.InteropServices.GuidAttribute("C9590FA7-2132-47fb-9A78-AF0BF19AF4E6")]
    public interface IOneNoteAddIn
    {
        bool OnClick([System.Runtime.InteropServices.In]string strActivePageID);
        /// <summary>
        /// Takes an event kind plus one string argument.
        /// </summary>
        bool OnEvent([System.Runtime.InteropServices.In]Microsoft.Office.Interop.OneNote.OneNoteAddIn_Event evt,
                     [System.Runtime.InteropServices.In]string strParameter);
    }
    #endregion
}

using System;
using OneNoteAddin;

namespace Example
{
    /// <summary>
    /// Does OneNote's part: creates the add-in, holds it by its COM interface and clicks its
    /// button with the active page's ID.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            IOneNoteAddIn addIn = new SortPagesAddin.AddInSample();
            Console.WriteLine(addIn.OnClick(args[0])); //the page ID from the command line
        }
    }
}

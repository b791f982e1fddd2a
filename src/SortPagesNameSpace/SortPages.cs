using System;
using Microsoft.Office.Interop.OneNote;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
namespace SortPagesNameSpace
{
    class SortPages
    {
        /// <summary>
        /// Static, so every SortPages instance shares the most recently created OneNote application
        /// object.
        /// </summary>
        static ApplicationClass onApp;
        private string sectionID;
        /// <summary>
        /// If OneNote cannot be reached the error is shown and sectionID stays unset, so run()
        /// stops before loading pages.
        /// </summary>
        public SortPages(string activePageID) //constructor
        {
            sONNamespace = "http://schemas.microsoft.com/office/onenote/2007/onenote"; //new namespace for OneNote
             try
             {
                 onApp = new ApplicationClass();
                 onApp.GetHierarchyParent(activePageID, out sectionID); //send a request to OneNote for the section id that contains the activePageID
             }
            catch (Exception ex)
            {
                showErrorDialog("Could not run OneNote, exitting.  Error code: " + ex.Message);
            } 
       }
       
        private string sONNamespace; 
        public void run() //the main function, basically a list of method calls
        {
            // Order matters: pages must be loaded before sorting, and sorting must finish before
            // the XML for the update is built.
            if (sectionID == null) return; //OneNote could not be reached, the constructor has shown why
            Section section = new Section(sectionID); //object to hold the pages that need to be reordered
            section.Pages = loadAllPagesInSection(sectionID); //calls OneNote for a collection of pages in the current section
            if (section.Pages == null) return; //the pages could not be fetched, the error is shown
            section.sortPages();
            updateSection(section);
        }
        
        private List<Page> loadAllPagesInSection(string in_sectionID) //builds a collection of page objects that exist in the current section
        {
            string s = ""; 
            XmlDocument xmld = new XmlDocument();
            try
            {
                onApp.GetHierarchy(in_sectionID, HierarchyScope.hsPages, out s); //OneNote call to get the pages xml for the section
            }
            catch (Exception ex)
            {
                showErrorDialog("Could not GetHierachy from OneNote.  Error code: " + ex.Message);
                return null; //run() stops the sort here; OneNote itself keeps running
            }
                xmld.LoadXml(s); //this is the xml of all pages in the current section
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmld.NameTable); //declare a new namespace for OneNote, match the namespace defined above
            nsmgr.AddNamespace("one", sONNamespace);
            // The "one" prefix must map to the same namespace URI OneNote uses, or no Page nodes
            // match and the section is left unchanged.
            XmlNodeList xnl = xmld.SelectNodes("//one:Page", nsmgr); //load the page nodes into a nodelist
            XmlNode itemWithAttributeNode;
            List<Page> pageCollection = new List<Page>(); //create the collection

            for (int i = 0; i < xnl.Count; i++) //loop through all page nodes in the list to load into the collection
            {
                // A subpage is attached to the last top-level page added before it, so this relies
                // on the XML listing pages in section order; a subpage with no preceding top-level
                // page would index -1 and throw.
                itemWithAttributeNode = xnl[i].Attributes.GetNamedItem("isSubPage"); //Pages are stored in the order of page1, subpage1.1, subpage 1.2, page 2.  By keeping track of the subpages, I can tell when the next page is not a subpage.
                if (itemWithAttributeNode != null)
                {
                    pageCollection[pageCollection.Count - 1].subpages.Add(new Page(xnl[i].Attributes["name"].Value, xnl[i].Attributes["ID"].Value)); //if the page has a subpage attribute, add it as a subpage to the current parent
                }
                else
                {
                    pageCollection.Add(new Page(xnl[i].Attributes["name"].Value, xnl[i].Attributes["ID"].Value)); //add the page to the collection
                }
                itemWithAttributeNode = null;
            }
            return pageCollection;
        }
        private void updateSection(Section section)
        {
            string updateXml = section.to_OneNoteXML(); //convert the object's data to Xml that OneNote is expecting
            try
            {
                // The same XML is sent twice: the first call reorders and the second applies
                // subpage indentation, so dropping either call changes the result.
                onApp.UpdateHierarchy(updateXml); //We call this twice because the first call will do the reorder and the second call will make the subpages indented where needed
                onApp.UpdateHierarchy(updateXml);
            }
            catch (Exception ex)
            {
                showErrorDialog("Could not UpdateHierachy from OneNote.  Error code: " + ex.Message);
            }
        }
        private void showErrorDialog(string error)
        {
            System.Windows.Forms.MessageBox.Show(error);
        }
    }
    class Section
    {
        private string id;
        private string sONNamespace = "http://schemas.microsoft.com/office/onenote/2007/onenote"; //declare the namespace to use for this file
        public string Id
        {
            get { return id; }
        }

        private List<Page> pages;
        public List<Page> Pages
        {
            get { return pages; }
            set { pages = value; }
        }

        public Section(string in_id)
        {
            id = in_id;
        }

        public void sortPages()
        {
            // An empty section skips sorting; the XML sent back then holds only the section
            // element.
            if (pages.Count > 0)
            {
                // Only top-level pages are sorted here; each page carries its subpages list with
                // it, so subpages move together with their parent.
                pages.Sort(); //because the LoadAllPagesInSection function loaded page, subpage, subpage correctly, I can assume the subpages are in the correct order now.
                foreach (Page page in pages)
                {
                    if (page.subpages.Count > 0)
                    {
                        page.subpages.Sort(); //sort all the subpages for this parent if they need it.
                    }
                }
            }
        }

        /// <summary>
        /// Output lists each top-level page followed by its sorted subpages flagged isSubPage,
        /// which is what keeps a subpage under its parent after the reorder.
        /// </summary>
        public string to_OneNoteXML() //this function converts the data to the fake XML that OneNote is expecting for input to the UpdateHierarchy method
        {
            string xml = "<?xml version=\"1.0\"?>";
            xml = "<?xml version=\"1.0\"?><one:Section ID=\"" + Id + "\" xmlns:one=\"" + sONNamespace + "\">\n";
            foreach (Page p in Pages)
            {
                xml = xml + "\t<one:Page ID=\"" + p.Id + "\" />\n"; //add the page to the fake xml
                if (p.subpages.Count > 0)
                {
                    p.subpages.Sort();
                    foreach (Page sp in p.subpages)
                    {
                        xml = xml + "\t<one:Page ID=\"" + sp.Id + "\" isSubPage=\"true\" />\n"; //add the subpages in the right order to the fake xml
                    }
                }


            }
            xml = xml + "</one:Section>";

            return xml; //give back the fake xml
        }


    }
    class Page : IComparable<Page>
    {
        private string name;
        private string id;
        public List<Page> subpages;
        public string Name
        {
            get { return name; }
        }
        public string Id
        {
            get { return id; }
        }

        public Page(string in_name, string in_id)
        {
            name = in_name;
            id = in_id;
            subpages = new List<Page>();
        }

        #region IComparable<Page> Members

        /// <summary>
        /// Culture-sensitive string comparison on the title; equal titles compare as 0 and
        /// List.Sort is not stable, so pages with the same name may swap.
        /// </summary>
        public int CompareTo(Page rhs)
        {
            return (this.name.CompareTo(rhs.name)); //change the method to sort on name
        }

        #endregion
    }
    
}

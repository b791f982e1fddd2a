// Stand-in for OneNote 2007's interop assembly Microsoft.Office.Interop.OneNote, which is not on
// this machine. It holds the notebook hierarchy in the XML file that the environment variable
// ONENOTE_HIERARCHY names, and has only the members that the add-in calls.
using System;
using System.Xml;

namespace Microsoft.Office.Interop.OneNote
{
    public enum HierarchyScope { hsPages }

    public enum OneNoteAddIn_Event { } //the add-in only passes events on

    public class ApplicationClass
    {
        private string path = Environment.GetEnvironmentVariable("ONENOTE_HIERARCHY");
        private XmlDocument hierarchy = new XmlDocument();

        public ApplicationClass()
        {
            hierarchy.Load(path); //throws when the file can't be read
        }

        public void GetHierarchyParent(string in_objectID, out string parentID)
        {
            parentID = ((XmlElement)find(in_objectID).ParentNode).GetAttribute("ID");
        }

        public void GetHierarchy(string in_startNodeID, HierarchyScope in_scope, out string hierarchyXml)
        {
            hierarchyXml = find(in_startNodeID).OuterXml; //pages are the deepest level, so this is down to them
        }

        public void UpdateHierarchy(string in_changesXml)
        {
            XmlDocument changes = new XmlDocument();
            changes.LoadXml(in_changesXml);
            XmlElement section = find(changes.DocumentElement.GetAttribute("ID"));
            foreach (XmlElement change in changes.DocumentElement.SelectNodes("*"))
            {
                XmlElement page = find(change.GetAttribute("ID"));
                section.AppendChild(page); //pages end up in the order of the changes
                if (change.HasAttribute("isSubPage"))
                    page.SetAttribute("isSubPage", change.GetAttribute("isSubPage"));
                else
                    page.RemoveAttribute("isSubPage");
            }
            hierarchy.Save(path);
        }

        private XmlElement find(string in_id) //the element that has this ID, else throws
        {
            foreach (XmlElement element in hierarchy.GetElementsByTagName("*"))
            {
                if (!String.IsNullOrEmpty(in_id) && element.GetAttribute("ID") == in_id)
                    return element;
            }
            throw new ArgumentException("No object with ID " + in_id);
        }
    }
}

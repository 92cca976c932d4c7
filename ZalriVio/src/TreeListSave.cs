/*
 * Writes every node of a tree list as a flat Outline element to an XmlTextWriter supplied by the
 * caller. Each element has seven children: ID, ParentID, Name, RTF, FontName, FontSize and
 * HasChildren. The tree's shape survives only through ParentID. The caller must open the document
 * and any root element before running the operation and close them afterward. Content hands back
 * that same writer. Exceptions are shown in an error dialog and then swallowed, so a failure
 * partway through leaves whatever was already written.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using System;
using System.Xml;
using CalvaZo;

class TreeListSave : TreeListOperation
{
    private XmlTextWriter m_objXmlTextWriter;

    public TreeListSave(XmlTextWriter xmlTextWriter)
    {
        m_objXmlTextWriter = xmlTextWriter;
    }

    public override void Execute(TreeListNode node)
    {
		try
		{
            // With a null writer, Execute writes nothing for any node.
            if (m_objXmlTextWriter != null)
            {
                m_objXmlTextWriter.WriteStartElement("Outline");
                m_objXmlTextWriter.WriteStartElement("ID");
                m_objXmlTextWriter.WriteString(node.Id.ToString());
                m_objXmlTextWriter.WriteEndElement();

                // A node with no parent is written with ParentID "0".
                String parentID = "0";
                if (node.ParentNode != null)
                {
                    parentID = node.ParentNode.Id.ToString();
                }

                m_objXmlTextWriter.WriteStartElement("ParentID");
                m_objXmlTextWriter.WriteString(parentID.ToString());
                m_objXmlTextWriter.WriteEndElement();

                // A null cell becomes an empty element rather than being left out, so readers
                // always find all seven children.
                String Name = "";
                if (node["Name"] != null)
                {
                    Name = node["Name"].ToString();
                }

                m_objXmlTextWriter.WriteStartElement("Name");
                m_objXmlTextWriter.WriteString(Name);
                m_objXmlTextWriter.WriteEndElement();

                String RTF = "";
                if (node["RTF"] != null)
                {
                    RTF = node["RTF"].ToString();
                }

                m_objXmlTextWriter.WriteStartElement("RTF");
                m_objXmlTextWriter.WriteString(RTF);
                m_objXmlTextWriter.WriteEndElement();

                String FontName = "";
                if (node["FontName"] != null)
                {
                    FontName = node["FontName"].ToString();
                }

                m_objXmlTextWriter.WriteStartElement("FontName");
                m_objXmlTextWriter.WriteString(FontName);
                m_objXmlTextWriter.WriteEndElement();

                String FontSize = "";
                if (node["FontSize"] != null)
                {
                    FontSize = node["FontSize"].ToString();
                }

                m_objXmlTextWriter.WriteStartElement("FontSize");
                m_objXmlTextWriter.WriteString(FontSize);
                m_objXmlTextWriter.WriteEndElement();

                // The flag is written as "1" or "0", not as "True" or "False".
                Int32 HasChildren = 0;
                if (node.HasChildren == true)
                {
                    HasChildren = 1;
                }

                m_objXmlTextWriter.WriteStartElement("HasChildren");
                m_objXmlTextWriter.WriteString(HasChildren.ToString());
                m_objXmlTextWriter.WriteEndElement();

                m_objXmlTextWriter.WriteEndElement();
            }
        }
        catch (Exception err)
		{
            ErrorReportForm.ShowDialog(err.Message, err);
        }

    }

    /// <summary>
    /// Returning true makes the traversal descend into the children of every node, so nested nodes
    /// are written too.
    /// </summary>
    public override bool NeedsVisitChildren(TreeListNode node)
    {
        return true;
    }

    public XmlTextWriter Content
    {
        get
        {
            return m_objXmlTextWriter;
        }
    }
}

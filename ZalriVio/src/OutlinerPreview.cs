using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SubSystems.TE;
using ZalriVio.SectionEnumerator;

namespace ZalriVio
{
	/// <summary>
	/// The outline as one document: each entry's number and name as a bold heading (indented by
	/// level) followed by the entry's own text, read-only. GetTreeViewStruct gives that document
	/// as RTF (the outliner prints it).
	/// </summary>
	public class OutlinerPreview : Form
	{
		private Tern tern1;
		private NodeLevelFormatter nodeLevelFormatter_;
		private TreeList parentTree_;
		private int currentAssignmentKey_ = -1;

		public OutlinerPreview()
		{
			Tern.TerSetLicenseKey("YOUR-TERN-LICENSE-KEY");
			this.tern1 = new Tern();
			this.tern1.Dock = DockStyle.Fill;
			this.tern1.ReadOnlyMode = true;
			this.tern1.Name = "tern1";
			this.Controls.Add(this.tern1);
			this.ClientSize = new Size(600, 700);
			this.Name = "OutlinerPreview";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Outline Preview - ElneDor Outliner";
		}

		public NodeLevelFormatter NodeLevelFormatter
		{
			get { return nodeLevelFormatter_; }
			set { nodeLevelFormatter_ = value; }
		}

		/// <summary>The outline tree the preview shows.</summary>
		public TreeList ParentTree
		{
			get { return parentTree_; }
			set { parentTree_ = value; }
		}

		/// <summary>The assignment the outline is linked to (-1: none).</summary>
		public int CurrentAssignmentKey
		{
			get { return currentAssignmentKey_; }
			set { currentAssignmentKey_ = value; }
		}

		/// <summary>Shows the outline as it is now.</summary>
		public void UpdatePreview()
		{
			tern1.Data = GetTreeViewStruct();
		}

		/// <summary>
		/// The whole outline as RTF: for each entry, depth first, a bold heading "number name"
		/// indented a quarter inch a level, then the entry's text.
		/// </summary>
		public string GetTreeViewStruct()
		{
			Tern doc = new Tern();
			doc.Data = "";
			if (parentTree_ != null)
			{
				foreach (TreeListNode node in parentTree_.Nodes)
				{
					AddNode(doc, node);
				}
			}
			doc.RTFOutput = true;
			return doc.Data;
		}

		private void AddNode(Tern doc, TreeListNode node)
		{
			string number = nodeLevelFormatter_ == null ? "" : nodeLevelFormatter_.FormatNode(node);
			string name = node["Name"] == null ? "" : node["Name"].ToString();
			doc.InsertTerText("{\\rtf1 \\pard\\li" + (node.Level * 360) + "\\b " + Escape((number + " " + name).Trim())
				+ "\\b0\\par }", false);
			string rtf = node["RTF"] as string;
			if (rtf != null && HasText(rtf))
			{
				doc.InsertTerText(rtf, false);
				doc.InsertTerText("\n", false);
			}
			foreach (TreeListNode child in node.Nodes)
			{
				AddNode(doc, child);
			}
		}

		/// <summary>Whether an entry's RTF holds any text (an empty entry is "{\rtf1}" or the like).</summary>
		private static bool HasText(string rtf)
		{
			Tern probe = new Tern();
			probe.Data = rtf;
			probe.RTFOutput = false;
			return probe.Data.Trim().Length > 0;
		}

		private static string Escape(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}

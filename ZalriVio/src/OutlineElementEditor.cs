/*
 * Hosts a rich-text editor control that shows and edits the RTF stored in a tree-list node's "RTF"
 * column. EditNode loads a node's text, and EndEdit writes the editor's current text back into
 * that same node, so callers pair them when moving between nodes. Text set before the control
 * first paints is held in pendingRTF_ and applied by the Paint handler. Key presses and Ctrl+V
 * raise a dirty flag exposed through IsDirty. Hyperlink clicks open web links or existing files,
 * and AutoNumberFootNotes rewrites marked runs in each line as running numbers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using System.Diagnostics;
using System.IO;
using CalvaZo;
using System.Collections;

namespace ZalriVio
{
	#region OutlinerEditor
	public class OutlineElementEditor : System.Windows.Forms.UserControl
	{
		

		/// <summary>
		/// Node whose "RTF" value EndEdit overwrites; it stays set until the next EditNode.
		/// </summary>
		TreeListNode				node_;
		string						pendingRTF_;
		System.ComponentModel.Container	components = null;
		/// <summary>
		/// Stays true until the first Paint; while true, Rtf reads and writes pendingRTF_ instead
		/// of the editor.
		/// </summary>
		bool						isInitialPaint_ = true;
        bool isDirty = false;
        private Panel panel1;
        private Panel panel3;
        private SubSystems.TE.Tern tern1;

		public OutlineElementEditor()
		{
			InitializeComponent();
		}

		protected string Rtf
		{
			get 
			{ 
				// Until the first paint the text waits in pendingRTF_, not in the editor.
				return isInitialPaint_ ? pendingRTF_ : tern1.Data;
			}
			set 
			{ 
				// A value set here before the first paint is applied later by
				// OutlineElementEditor_Paint.
				if (isInitialPaint_)
				{
					/// defer setting of the RTF until the control has finished painting itself. Setting it while the control
					/// is initilizing (e.g. during the constructor) will cause an exception to be thrown. Don't know why but
					/// that's what was happening.
					pendingRTF_ = value; 			
					return;
				}
			    // An empty string is swapped for a minimal RTF document, so the editor always
			    // receives RTF markup.
			    if (value == string.Empty) { value = @"{\rtf1 }";}
                tern1.Data = value;
				tern1.Refresh();
			}
		}

		protected TreeListNode Node
		{
			get 
			{ 
				return node_;
			}
			set 
			{ 
				node_ = value; 
			}
		}

		public void EditNode(TreeListNode node)
		{
			Node = node;
            // A missing RTF value loads as an empty RTF document. The previous node is not saved
            // here, so callers run EndEdit first.
            Rtf = node["RTF"] == null ? @"{\rtf1}" : (string)node["RTF"];
		}

		/// <summary>
		/// Calling this method will ensures any data in the editor that may not have been persisted yet will be persisted,
		/// e.g. if the node is selected and editing is complete you would call this method before loading another element
		/// to be edited. 
		///
		/// It will be called automatically when the editor is loaded.
		/// </summary>
		public void EndEdit()
		{
            if (Node != null)
            {
                // A node with no TreeList has been removed from its tree, so writing to it is
                // refused.
                if (Node.TreeList == null)
                {
                    throw new Exception("Cannot end edit on a node that has already been deleted. Node [" + Node["Name"] + "] is invalid");
                }
                // Before the first paint this writes back the pending text, so a node that was
                // loaded but never shown keeps its value.
                Node["RTF"] = Rtf;
            }
		}

        public SubSystems.TE.Tern TextControl
        {
            get { return tern1; }
        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            SubSystems.TE.Tern.TerSetLicenseKey("YOUR-TERN-LICENSE-KEY");
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tern1 = new SubSystems.TE.Tern();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 224);
			this.panel1.TabIndex = 8;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.tern1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.DockPadding.All = 3;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(464, 224);
			this.panel3.TabIndex = 9;
			// 
			// tern1
			// 
			this.tern1.BorderMargin = true;
			this.tern1.Command = 0;
			this.tern1.Data = "";
			this.tern1.DictPath = "";
            this.tern1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tern1.DoClassCleanup = false;
			this.tern1.FittedView = false;
			this.tern1.HorzScrollBar = false;
			this.tern1.HtmlAddOnKey = "";
			this.tern1.InServer = false;
			this.tern1.InWebPage = false;
			this.tern1.Location = new System.Drawing.Point(3, 3);
			this.tern1.Name = "tern1";
			this.tern1.PageMode = true;
			this.tern1.PrintViewMode = true;
			this.tern1.ReadOnlyMode = false;
			this.tern1.RTFOutput = true;
			this.tern1.ShowRuler = false;
			this.tern1.ShowStatusBar = false;
			this.tern1.ShowToolBar = false;
			this.tern1.Size = new System.Drawing.Size(456, 216);
			this.tern1.SpellTimeKey = "";
			this.tern1.TabIndex = 0;
			this.tern1.TabStop = true;
			this.tern1.TernKey = "";
			this.tern1.UseWindow = true;
			this.tern1.VertScrollBar = true;
			this.tern1.HorzScrollBar = true;
			this.tern1.WordWrap = true;
            this.tern1.AllowDrop = false;
			this.tern1.TerSetZoom(75);
            this.tern1.DragOver += new System.Windows.Forms.DragEventHandler(this.tern1_DragOver);
            this.tern1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextControlKeyPress);
            this.tern1.Hypertext += new SubSystems.TE.Tern.EventHypertext(this.tern1_Hypertext);
			// 
			// OutlineElementEditor
			// 
			this.Controls.Add(this.panel1);
			this.Name = "OutlineElementEditor";
			this.Size = new System.Drawing.Size(464, 224);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OutlineElementEditor_Paint);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
        #region AutoNumberFootNotes

            //code to auto number footnotes inside text
            public void AutoNumberFootNotes()
            {
                // Any failure is reported in a dialog. Lines already rewritten by TerSetLine stay
                // rewritten.
                try
                {
                    DateTime dt = System.DateTime.Now;
                    // NoOfNotes is not reset between lines, so numbering runs on through the whole
                    // document.
                    int currentLine = 0, NoOfNotes = 0;
                    string Line;
                    string newLine = string.Empty;
                    while (true)
                    {
                        int [] fonstyle;
                        // Reads one line's text and one font id per character; -1 means there are
                        // no more lines.
                        int cThisLine = tern1.TerGetLine(currentLine, out Line, out fonstyle);
                        if (cThisLine == -1)
                            break;
                        // Collects one font id for each character written to newLine, so the text
                        // and style arrays passed to TerSetLine stay the same length.
                        ArrayList d = new ArrayList();
                        int ctr = 0, j = 0;
                        while (ctr < fonstyle.Length)
                        {
                            string fname;
                            int Fface, FSixe;
                            tern1.GetFontInfo(fonstyle[ctr], out fname, out Fface, out FSixe);
                            // Only the last character of a run of these values emits anything.
                            // Earlier characters of the run are dropped, so a whole run collapses
                            // into a single number.
                            if (FSixe == 1552 || FSixe == 1536) // 1536 is for text fields.1552 is for combo fields
                            {
                                string fname1;
                                int Fface1, FSixe1 = 0;
                                // At the end of a line there is no next character; FSixe1 stays 0,
                                // so the run counts as ended.
                                if (ctr + 1 < fonstyle.Length)
                                    tern1.GetFontInfo(fonstyle[ctr + 1], out fname1, out Fface1, out FSixe1);
                                if (FSixe == 1552 && FSixe1 != 1552 || FSixe==1536 && FSixe1!=1536)
                                {
                                    // Example: with two notes already counted, a run "abc" becomes
                                    // "3" with one font id; at the tenth note, "10" gets two font
                                    // ids.
                                    NoOfNotes++;
                                    newLine = newLine.Insert(newLine.Length, NoOfNotes.ToString());
                                    for (int l = 0; l < NoOfNotes.ToString().Length; l++)
                                        d.Add(fonstyle[ctr]);
                                }
                            }
                            else if (FSixe == 2576 || FSixe == 2560)
                            {
                                string fname1;
                                int Fface1, FSixe1 = 0;
                                if (ctr + 1 < fonstyle.Length)
                                    tern1.GetFontInfo(fonstyle[ctr + 1], out fname1, out Fface1, out FSixe1);
                                // These runs repeat the current count without incrementing it, so
                                // they show the number of the note before them.
                                if (FSixe == 2576 && FSixe1 != 2576 || FSixe == 2560 && FSixe1 != 2560)
                                {
                                    newLine = newLine.Insert(newLine.Length, NoOfNotes.ToString());
                                    for (int l = 0; l < NoOfNotes.ToString().Length; l++)
                                        d.Add(fonstyle[ctr]);
                                }
                            }
                            else
                            {
                                newLine = newLine.Insert(newLine.Length, Line[ctr].ToString());
                                d.Add(fonstyle[ctr]);
                            }
                            ctr++;
                            j++;
                        }
                        Array NewFontStyleArray = d.ToArray(typeof(int));
                        // The line is replaced with the collapsed text and its matching styles.
                        tern1.TerSetLine(currentLine, newLine, (int[])NewFontStyleArray);
                        Line = string.Empty;
                        newLine = string.Empty;
                        NewFontStyleArray = null;
                        d = null;
                        fonstyle = null;
                        currentLine++;
                    }


                }
                catch (Exception ex)
                {
                    ErrorReportForm.ShowDialog(ex.Message, ex);
                }
            }

        #endregion
            private void tern1_Hypertext(object Sender, ref SubSystems.TE.tc.StrHyperlink link)
            {               
               Process p = new Process();
               // Mono's shell execute stops short of xdg-open: there xdg-open is given the link.
               p.StartInfo = Type.GetType("Mono.Runtime") == null ? new ProcessStartInfo(link.code) : new ProcessStartInfo("xdg-open", "\"" + link.code + "\"");
               // Both slash forms of the http and https prefixes are accepted, after trimming
               // spaces.
               if (link.code.Trim().StartsWith(@"http:\\") || link.code.Trim().StartsWith("http://") || link.code.Trim().StartsWith(@"https:\\") || link.code.Trim().StartsWith("https://"))
               {
                    p.Start();
                    return;
               }
               // Any other link counts only if it names an existing file. Otherwise the user gets
               // an error message and nothing is launched.
               if (File.Exists(link.code))
               {
                   p.Start();
                   return;
               }
                  MessageBox.Show("Specified File Not Exits.It may be deleted / moved from its original location.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Error);            
            }

        
		private void OutlineElementEditor_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				if (isInitialPaint_)
				{
					// The flag is cleared before the assignment. Otherwise the Rtf setter would
					// just store the text in pendingRTF_ again and it would never reach the
					// editor.
					isInitialPaint_ = false;
					Rtf = pendingRTF_;
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
                }
            }

        #region UnUsedCode
            private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
            {

            }

        #endregion
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }
        private void OnTextControlKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Every typed character marks the editor dirty; nothing in this control clears the
            // flag, only the IsDirty setter does.
            isDirty = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((msg.Msg == 0x0100) || (msg.Msg == 0x0104))//key down or system key down
            {
                // Pasting with Ctrl+V marks the editor dirty here as well as through KeyPress.
                if (keyData == (Keys.V | Keys.Control))
                    isDirty = true;
            }
            // The key is always passed on, so the paste itself still happens.
            return base.ProcessCmdKey (ref msg, keyData);
        }
        private void tern1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Every drag over the editor is refused, so nothing can be dropped into the text.
                e.Effect = DragDropEffects.None;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
	}
	#endregion
}

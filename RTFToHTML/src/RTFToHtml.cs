/*
 * Converts RTF text into simple HTML (or plain text) inside a Windows Forms window built around a
 * RichTextBox. "Show RTF" copies the rich control's RTF into a read-only box, and every conversion
 * reads only that box. GetFontsTable and GetColors fill lookup tables from the header, then
 * ParseRTF walks the body and splits it at backslashes and braces, ParseWord separates each
 * control word from the text it carries, and ParseKeyword turns words into tags. The tables must
 * be filled before ParseRTF, and the font, size and colour fields are static, so whatever one
 * conversion leaves becomes the opening Font tag of the next.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Net;

namespace RTFToHTML
{
	public class RTFToHtml : System.Windows.Forms.Form
	{
		#region Member Variables
		/// <summary>
		/// GetFontsTable starts reading right after this marker, at the "{" of the first entry.
		/// </summary>
		private const string STARTFONT = "{\\fonttbl";
		/// <summary>
		/// Where a ";" follows, the first colour-table entry is the empty default and explicit
		/// colours start at cf1; otherwise (as Mono's RichTextBox writes it) the first entry is cf0.
		/// </summary>
		private const string STARTCOLOR = "{\\colortbl ";
		/// <summary>
		/// ParseRTF starts the body one character past this marker.
		/// </summary>
		private const string STARTTEXT = "\\viewkind";
		/// <summary>
		/// HTML font size from 1 to 7, set from \fs by ParseKeyword; 3 is the default that cf0
		/// restores.
		/// </summary>
		private static int fontSze = 3;
		private static string font = "Arial";
		/// <summary>
		/// Hex strings written after "#" in each Font tag, produced by GetHexaDecimal with at least
		/// two digits each.
		/// </summary>
		private static string red = "00";
		private static string green = "00";
		private static string blue = "00";
		/// <summary>
		/// Set by \pnlvlblt and cleared by \pard; while it is set, \tab emits no spaces.
		/// </summary>
		private bool bulletFlag = false;
		/// <summary>
		/// Set by \liN, which also stores N in indentValue; while it is set, each \par followed by
		/// text repeats the indent spaces. \pard clears it.
		/// </summary>
		private bool indentFlag = false;
		/// <summary>
		/// Set only during GetPlainText, which makes ParseWord skip ParseKeyword and AppendText
		/// skip HTML encoding.
		/// </summary>
		private bool onlyText = false;
		private int indentValue;
		/// <summary>
		/// Maps "fN" to a font name and "cfN" to a boxed COLOR; only Clear All empties them, so
		/// keys from an earlier text remain unless a new text overwrites them.
		/// </summary>
		private Hashtable fontNamesHT = new Hashtable();
		private Hashtable fontColorsHT = new Hashtable();
		/// <summary>
		/// Output buffer; Load creates it, and each conversion replaces it before appending.
		/// </summary>
		private StringBuilder htmlText;
		#endregion

		#region struct
		public struct COLOR
		{
			public int RED;
			public int GREEN;
			public int BLUE;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Exposes the read-only RTF box, the input every conversion reads, so a caller can set it
		/// and call GetHTML or GetPlainText without the buttons.
		/// </summary>
		public string RTF
		{
			get
			{
				return rtfTxtBx.Text;
			}
			set
			{
				rtfTxtBx.Text = value;
			}
		}
		#endregion

		#region Controls
		private System.Windows.Forms.TextBox htmlTxtBx;
		private System.Windows.Forms.Button rtfBtn;
		private System.Windows.Forms.TextBox rtfTxtBx;
		private System.Windows.Forms.Button htmlBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RichTextBox richTxtCtrl;
		private System.Windows.Forms.Button refBtn;
		private System.ComponentModel.Container components = null;
		#endregion

		#region General Code
		public RTFToHtml()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			richTxtCtrl.Dispose();
		}

		#region WindowsFormDesigner generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.htmlTxtBx = new System.Windows.Forms.TextBox();
			this.rtfBtn = new System.Windows.Forms.Button();
			this.htmlBtn = new System.Windows.Forms.Button();
			this.richTxtCtrl = new System.Windows.Forms.RichTextBox();
			this.rtfTxtBx = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.refBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
            // 
            // htmlTxtBx
            // 
            this.htmlTxtBx.BackColor = System.Drawing.Color.White;
            this.htmlTxtBx.Location = new System.Drawing.Point(24, 504);
            this.htmlTxtBx.Multiline = true;
            this.htmlTxtBx.Name = "htmlTxtBx";
            this.htmlTxtBx.ReadOnly = true;
            this.htmlTxtBx.Size = new System.Drawing.Size(936, 168);
            this.htmlTxtBx.TabIndex = 4;
            this.htmlTxtBx.Text = "";
            // 
            // rtfBtn
            // 
            this.rtfBtn.Location = new System.Drawing.Point(32, 248);
            this.rtfBtn.Name = "rtfBtn";
            this.rtfBtn.Size = new System.Drawing.Size(160, 23);
            this.rtfBtn.TabIndex = 1;
            this.rtfBtn.Text = "Show RTF";
            this.rtfBtn.Click += new System.EventHandler(this.rtfBtnClick);
            // 
            // htmlBtn
            // 
            this.htmlBtn.Location = new System.Drawing.Point(32, 472);
            this.htmlBtn.Name = "htmlBtn";
            this.htmlBtn.Size = new System.Drawing.Size(192, 24);
            this.htmlBtn.TabIndex = 2;
            this.htmlBtn.Text = "Show Html";
            this.htmlBtn.Click += new System.EventHandler(this.htmlBtnClick);
            // 
            // richTxtCtrl
            // 
            this.richTxtCtrl.AllowDrop = true;
            this.richTxtCtrl.Location = new System.Drawing.Point(24, 15);
            this.richTxtCtrl.Modified = false;
            this.richTxtCtrl.Name = "richTxtCtrl";
            this.richTxtCtrl.ReadOnly = false;
            this.richTxtCtrl.Rtf = "";
            this.richTxtCtrl.Size = new System.Drawing.Size(936, 220);
            this.richTxtCtrl.TabIndex = 1;
            this.richTxtCtrl.Dock = DockStyle.None;
            this.richTxtCtrl.TabStop = false;
            // 
            // rtfTxtBx
            // 
            this.rtfTxtBx.BackColor = System.Drawing.Color.White;
            this.rtfTxtBx.Location = new System.Drawing.Point(24, 280);
            this.rtfTxtBx.Multiline = true;
            this.rtfTxtBx.Name = "rtfTxtBx";
            this.rtfTxtBx.ReadOnly = true;
            this.rtfTxtBx.Size = new System.Drawing.Size(936, 184);
            this.rtfTxtBx.TabIndex = 3;
            this.rtfTxtBx.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(440, 256);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "RTF\\nTEXT";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(448, 480);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "HTML TEXT";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // refBtn
            // 
            this.refBtn.Location = new System.Drawing.Point(664, 472);
            this.refBtn.Name = "refBtn";
            this.refBtn.Size = new System.Drawing.Size(152, 24);
            this.refBtn.TabIndex = 7;
            this.refBtn.Text = "Clear All";
            this.refBtn.Click += new System.EventHandler(this.refBtnClick);
            // 
            // RTFToHtml
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(984, 669);
            this.Controls.Add(this.refBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.htmlBtn);
            this.Controls.Add(this.rtfBtn);
            this.Controls.Add(this.htmlTxtBx);
            this.Controls.Add(this.rtfTxtBx);
            this.Controls.Add(this.richTxtCtrl);
            this.Name = "RTFToHtml";
            this.Text = "RTF to Html";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.RTFToHtmlLoad);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new RTFToHtml());
		}
		#endregion

		private void RTFToHtmlLoad(object sender, System.EventArgs e)
		{
			htmlText = new StringBuilder();
		}

		private void rtfBtnClick(object sender, System.EventArgs e)
		{
			// Edits made in the rich control are not converted until this copy is made again.
			rtfTxtBx.Text = richTxtCtrl.Rtf;
		}


		private void htmlBtnClick(object sender, System.EventArgs e)
		{
			this.htmlText = new StringBuilder("<Html>"+
				"<Head><Title>Html Document</Title></Head>"+
				"<Body>");
			// Empty input yields only the document skeleton.
			if(rtfTxtBx.Text.Length > 0) 
			{
				GetFontsTable();
				if(rtfTxtBx.Text.IndexOf(STARTCOLOR) != -1)
				{
					GetColors();
				}
				this.htmlText.Append("<Font face=\""+font+"\" size="+fontSze+
					" color=\"#"+red+green+blue+"\">");
				ParseRTF();
			}
			// Every font change writes "</Font><Font ...>", so the last Font opened is unclosed;
			// if the last "<Font" lies after the last "</Font", one closing tag is added.
			int start = htmlText.ToString().LastIndexOf("<Font");
			int end = htmlText.ToString().LastIndexOf("</Font");
			if(start > end)
			{
				htmlText.Append("</Font>");
			}
			this.htmlText.Append("</Body></Html>");
			htmlTxtBx.Text = htmlText.ToString();
		}

		/// <summary>
		/// Walks the same body as GetHTML but reads no tables and writes no tags, returning the
		/// text unencoded.
		/// </summary>
		public string GetPlainText()
		{
			this.htmlText = new StringBuilder();
			if(rtfTxtBx.Text.Length > 0) 
			{
				this.onlyText = true;
				ParseRTF();
				this.onlyText = false;
			}
			return htmlText.ToString();
		}
		
		/// <summary>
		/// Same steps as the Show Html handler without the Html and Body wrapper, returning the
		/// result instead of displaying it.
		/// </summary>
		public string GetHTML()
		{
			this.htmlText = new StringBuilder();
			if(rtfTxtBx.Text.Length > 0) 
			{
				GetFontsTable();
				if(rtfTxtBx.Text.IndexOf(STARTCOLOR) != -1)
				{
					GetColors();
				}
				this.htmlText.Append("<Font face=\""+font+"\" size="+fontSze+
					" color=\"#"+red+green+blue+"\">");
				ParseRTF();
			}
			int start = htmlText.ToString().LastIndexOf("<Font");
			int end = htmlText.ToString().LastIndexOf("</Font");
			if(start > end)
			{
				htmlText.Append("</Font>");
			}
			return htmlText.ToString(); ;
		}

		/// <summary>
		/// The static font, size and colour fields keep their values, so the next conversion opens
		/// with them.
		/// </summary>
		private void refBtnClick(object sender, System.EventArgs e)
		{
			fontNamesHT.Clear();
			fontColorsHT.Clear();
			rtfTxtBx.Text = "";
			htmlTxtBx.Text = "";
			richTxtCtrl.Rtf = "";
			this.htmlText.Remove(0,htmlText.Length);
		}

		/// <summary>
		/// Reads entries shaped like "{\fN name;}" until the closing brace. Each entry is stored as
		/// key "fN" mapped to the font name, replacing a name that an earlier text gave that key.
		/// </summary>
		private void GetFontsTable()
		{
			try
			{
				// For "{\f0\fnil Arial;}" the key runs from just past "{\" up to the next
				// backslash ("f0"), the name from the next space up to ";" ("Arial"), and "+2"
				// steps over ";}" to the next entry or the table's closing brace.
				int nIndex = rtfTxtBx.Text.IndexOf(STARTFONT) + STARTFONT.Length;
				do
				{			
					nIndex+=2;
					int lastIndex = rtfTxtBx.Text.IndexOf("\\", nIndex);
					string tmp = rtfTxtBx.Text.Substring(nIndex,lastIndex - nIndex);
					nIndex = lastIndex;
					lastIndex = rtfTxtBx.Text.IndexOf(" ", nIndex);
					nIndex = lastIndex+1;
					lastIndex = rtfTxtBx.Text.IndexOf(";", nIndex);
					string tmp2 = rtfTxtBx.Text.Substring(nIndex, lastIndex - nIndex);
					this.fontNamesHT[tmp] = tmp2;
					nIndex = lastIndex + 2;
				}while(rtfTxtBx.Text.Substring(nIndex,1) !="}");
			}
			catch(Exception err)
			{
				// On failure the table keeps whatever entries were stored before the error.
				MessageBox.Show(err.Message);
			}			
		}
		
		private void GetColors()
		{
			int nIndex;
			int lastIndex;
			int fontCnt = 1;
			COLOR col;
			string tmp;
			try
			{
				nIndex = rtfTxtBx.Text.IndexOf(STARTCOLOR) + STARTCOLOR.Length;
				if(rtfTxtBx.Text.Substring(nIndex,1) == ";")
					nIndex++;
				else
					fontCnt = 0;
				
				// For "\red255\green0\blue0;" each part is read up to its delimiter and the prefix
				// is cut off, giving COLOR(255,0,0) stored under the current "cfN", after which
				// the counter advances.
				do
				{
					nIndex++;
					lastIndex = rtfTxtBx.Text.IndexOf("\\", nIndex);
					tmp = rtfTxtBx.Text.Substring(nIndex,lastIndex - nIndex);
					col.RED = Int32.Parse(tmp.Substring(3));
					nIndex = lastIndex + 1;
					lastIndex = rtfTxtBx.Text.IndexOf("\\", nIndex);
					tmp = rtfTxtBx.Text.Substring(nIndex, lastIndex - nIndex);
					col.GREEN = Int32.Parse(tmp.Substring(5));
					nIndex = lastIndex + 1;
					lastIndex = rtfTxtBx.Text.IndexOf(";", nIndex);
					tmp = rtfTxtBx.Text.Substring(nIndex, lastIndex - nIndex);
					col.BLUE = Int32.Parse(tmp.Substring(4,tmp.Length - 4));
					nIndex = lastIndex + 1;
					fontColorsHT["cf" + fontCnt.ToString()] = col;
					fontCnt++;
				}
				while(rtfTxtBx.Text.Substring(nIndex,1) !="}");


			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		private void ParseRTF()
		{
			try
			{
				int newIndex;
				// If the marker is missing, IndexOf gives -1 and the next line replaces this
				// start.
				int oldIndex = rtfTxtBx.Text.IndexOf(STARTTEXT) + STARTTEXT.Length+1;
				// Mono's RichTextBox writes no \viewkind: its body starts at the first \pard.
				if(rtfTxtBx.Text.IndexOf(STARTTEXT) == -1)
					oldIndex = rtfTxtBx.Text.IndexOf("\\pard");
				// Each pass takes the text from just after the previous delimiter to the nearest
				// following "\", "{" or "}"; "\b Hello\b0" yields the piece "b Hello". The walk
				// stops when no backslash remains ahead.
				while(true)
				{
					oldIndex++;
					int nIndex = rtfTxtBx.Text.IndexOf("\\", oldIndex);
					int cIndex = rtfTxtBx.Text.IndexOf("{", oldIndex);
					int bIndex = rtfTxtBx.Text.IndexOf("}", oldIndex);
					if(cIndex == -1)
					{
						newIndex = (nIndex<bIndex)?nIndex:bIndex;
					}
					else if(bIndex == -1)
					{
						newIndex = (nIndex<cIndex)?nIndex:cIndex;
					}
					else
					{
						int temp = (cIndex<bIndex)?cIndex:bIndex;
						newIndex = (nIndex<temp)?nIndex:temp;
					}
					if(nIndex == -1)
						break;
						
					string word = rtfTxtBx.Text.Substring(oldIndex, newIndex - oldIndex);
					ParseWord(word, oldIndex, newIndex);
					// In "\\\b" the first delimiter is moved past by one, so the escaped pair
					// yields a single "\" and the third backslash still starts the control word
					// "b".
					if(rtfTxtBx.Text.Substring(newIndex+1,1) == "\\")
					{
						if(rtfTxtBx.Text.Substring(newIndex+2,1) == "\\")
						{
							oldIndex = newIndex +1;

						}
						else
							oldIndex = newIndex;
					}
					else
						oldIndex = newIndex;
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		private void ParseWord(string word, int oldIndex, int newIndex)
		{
			int index;
			string keyword = word;
			string origTxt = "";
			// ch[1] is the delimiter that ended the previous piece and ch[0] the character before
			// it, which is how escapes and group ends are told apart.
			char [] ch = rtfTxtBx.Text.ToCharArray(oldIndex - 2, 2);
			try
			{
				// An empty piece whose delimiter follows a backslash is an escaped "\", "{" or
				// "}", appended as is; other empty pieces are dropped.
				if(word == "")
				{
					if(ch[1].ToString() == "\\")
					{
						if(rtfTxtBx.Text.Substring(newIndex,1) == "\\")
						{
							this.htmlText.Append("\\");
						}
						if(rtfTxtBx.Text.Substring(newIndex,1) == "}")
						{
							this.htmlText.Append("}");
						}
						if(rtfTxtBx.Text.Substring(newIndex,1) == "{")
						{
							this.htmlText.Append("{");
						}
					}
					else
					{
						return;
					}
				}

				// A piece that follows a closing brace is plain text.
				if(ch[1].ToString() == "}")
				{
					AppendText(word);
					return;
				}
				// A backslash two characters back means the delimiter was escaped, so this piece
				// is literal text after the escape.
				if(ch[0].ToString() == "\\")
				{
					if((ch[1].ToString() == "\\") || (ch[1].ToString() == "{") ||
						(ch[1].ToString() == "}"))
					{
						AppendText(word);
					}
					return;
				}

				index = word.IndexOf(" ");
				// "par\r\nHello" splits into "par" and "\r\nHello", since \par usually carries no
				// space; \pard is handled on its own below.
				if(word.StartsWith("par") && !word.StartsWith("pard"))
				{
					keyword = word.Substring(0,3);
					origTxt = word.Substring(3);
					if(this.onlyText == false)
					{
						ParseKeyword(keyword, oldIndex);
					}
					if(this.indentFlag == true)
					{
						if(origTxt != "\r\n")
						{
							GenerateSpaces(this.indentValue);
						}

					}
					AppendText(origTxt);
					return;
				}
				if(word.StartsWith("pard"))
				{
					keyword = word.Substring(0,4);
					origTxt = word.Substring(4);
					if(this.onlyText == false)
					{
						ParseKeyword(keyword, oldIndex);
					}
					AppendText(origTxt);
					return;
				}
				// Any other word is split at its first space: "b Hello" gives keyword "b" and text
				// "Hello", while a word with no space is only a keyword.
				if(index != -1)
				{
					keyword = word.Substring(0,index);
					origTxt = word.Substring(index+1);
					if(this.onlyText == false)
					{
						ParseKeyword(keyword, oldIndex);
					}
					AppendText(origTxt);
				}
				else
				{
					if(this.onlyText == false)
					{
						ParseKeyword(keyword, oldIndex);
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		private void ParseKeyword(string word, int oldIndex)
		{
			string str;
			COLOR c;
			// Only pieces that began right after a backslash are control words; pieces after a
			// brace change nothing here.
			char [] ch = rtfTxtBx.Text.ToCharArray(oldIndex-1, 1);
			if(ch[0].ToString() == "\\")
			{
				if(word.StartsWith("fs"))
				{
					try
					{
						// Reads the two characters after "fs" from the source text, so "\fs28"
						// gives 28 and size 4; 17, 19 and values outside 20–56 other than 16 and
						// 18 all give 7.
						str = rtfTxtBx.Text.Substring(oldIndex+2,2);
						if(Int32.Parse(str) == 16)
						{
							fontSze = 1;
						}
						else if(Int32.Parse(str) == 18)
						{
							fontSze =2;
						}
						else if((Int32.Parse(str) > 19) && (Int32.Parse(str) <=23))
						{
							fontSze =3;
						}
						else if((Int32.Parse(str) > 23) && (Int32.Parse(str) <=32))
						{
							fontSze =4;
						}
						else if((Int32.Parse(str) > 32) && (Int32.Parse(str) <=44))
						{
							fontSze =5;
						}
						else if((Int32.Parse(str) > 44) && (Int32.Parse(str) <=56))
						{
							fontSze =6;
						}
						else
						{
							fontSze =7;
						}
						this.htmlText.Append("</Font><Font face=\""+font+"\" size="+fontSze+
							" color=\"#"+red+green+blue+"\">");
						
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
					}
				}
				// "fs20" fails the digit test, so only font switches such as "f1" reach the table
				// lookup. "Symbol" leaves the current font and ends the method.
				if(word.StartsWith("f") && Char.IsDigit(word,1))
				{
					try
					{
						str =(string) this.fontNamesHT[word];
                        if (str == "Symbol")
                            return;
						font = WebUtility.HtmlEncode(str);
						this.htmlText.Append("</Font><Font face=\""+font+"\" size="+fontSze+
							" color=\"#"+red+green+blue+"\">");
						
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
					}
				}
				if(word.StartsWith("cf") && Char.IsDigit(word,2))
				{
					try
					{
						
						// cf0 does not use the table; it restores black, Arial and size 3.
						if(word != "cf0")
						{
							c = (COLOR) this.fontColorsHT[word];
							red = GetHexaDecimal(c.RED);
							green = GetHexaDecimal(c.GREEN);
							blue= GetHexaDecimal(c.BLUE);
							this.htmlText.Append("</Font><Font face=\""+font+"\" size="+fontSze+
								" color=\"#"+red+green+blue+"\">");
						}
						else
						{
							red = "00";
							green = "00";
							blue = "00";
							font = "Arial";
							fontSze = 3;
							this.htmlText.Append("</Font><Font face=\""+font+"\" size="+fontSze+
								" color=\"#"+red+green+blue+"\">");
						}
						
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
					}
				}
				// "li720" sets indentValue to 720, and GenerateSpaces emits one group of spaces
				// for it.
				if(word.StartsWith("li") && !word.StartsWith("line"))
				{
					this.indentFlag = true;
					str = word.Substring(2);
					this.indentValue = Int32.Parse(str);
					GenerateSpaces(this.indentValue);
				}
				
				if(word == "line")
				{
					this.htmlText.Append("<br>");
				}
				
				if(word == "b")
				{
					this.htmlText.Append("<b>");
				}
				
				if(word == "b0")
				{
					this.htmlText.Append("</b>");
				}
				
				if(word == "i")
				{
					this.htmlText.Append("<i>");
				}
				
				if(word == "i0")
				{
					this.htmlText.Append("</i>");
				}
				
				if(word == "ul")
				{
					this.htmlText.Append("<u>");
				}
				if(word == "ulnone")
				{
					this.htmlText.Append("</u>");
				}
				if(word == "strike")
				{
					this.htmlText.Append("<strike>");
				}
				
				if(word == "strike0")
				{
					this.htmlText.Append("</strike>");
				}
				
				if(word == "tab" && this.bulletFlag == false)
				{
					GenerateSpaces(5);
				}
				
				if(word == "par")
				{
					this.htmlText.Append("<br>");
				}
				// Closes a list only when the last "<ul>" comes after the last "</ul>".
				if(word == "pard")
				{
					int start = this.htmlText.ToString().LastIndexOf("<ul>");
					int end = this.htmlText.ToString().LastIndexOf("</ul>");
					if(end == -1 || start > end)
					{
						if(start != -1)
						{
							this.htmlText.Append("</ul>");
						}
					}
					this.indentFlag = false;
					this.bulletFlag = false;
				}
			
				// Opens a list that stays open until \pard closes it; \pntext then starts each
				// further item.
				if(word == "pnlvlblt")
				{
					this.bulletFlag = true;
					this.htmlText.Remove(this.htmlText.Length - 30, 30);
					this.htmlText.Append("<ul><li>");
				}
				
				if(word == "pntext")
				{
					int start = this.htmlText.ToString().LastIndexOf("<ul>");
					int end = this.htmlText.ToString().LastIndexOf("</ul>");
					if(end == -1 || end < start)
					{
						if(start != -1)
						{
							this.htmlText.Append("</li><li>");
						}
					}
				}
			}
		}

		private void AppendText(string text)
		{
			if(this.onlyText)
				this.htmlText.Append(text);
			else
				this.htmlText.Append(WebUtility.HtmlEncode(text));
		}

		/// <summary>
		/// Emits one group of five non-breaking spaces per full 480 units: 1000 gives two groups
		/// and anything under 480 gives none. The value 5, passed for \tab, is treated as 480,
		/// giving one group.
		/// </summary>
		private void GenerateSpaces(int number)
		{
			if(number == 5)
				number = 480;
			for(int c = 480; c <= number; c+=480)
			{
				this.htmlText.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
			}
		}

		/// <summary>
		/// Collects hex digits from least significant to most by repeated division, reverses them
		/// and pads to two: 255 gives "FF", 10 gives "0A", and 0 gives "00" because the loop runs
		/// once.
		/// </summary>
		private string GetHexaDecimal(int col)
		{
			StringBuilder temp = new StringBuilder();
			try
			{
				do
				{
					int lastVal = col % 16;
					if(lastVal == 15)
						temp.Append("F");
					else if(lastVal == 14)
						temp.Append("E");
					else if(lastVal == 13)
						temp.Append("D");
					else if(lastVal == 12)
						temp.Append("C");
					else if(lastVal == 11)
						temp.Append("B");
					else if(lastVal == 10)
						temp.Append("A");
					else
						temp.Append(lastVal.ToString());
					col = col / 16;

				}while(col > 0);

				char [] charArr = temp.ToString().ToCharArray();
				temp.Remove(0,temp.Length);
				for(int c = charArr.Length -1; c>= 0; c--)
				{
					temp.Append(charArr[c]);
				}
				if(temp.Length < 2)
				{
					temp.Insert(0,0);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return temp.ToString();
		}
	}
}

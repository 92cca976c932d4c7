using System.Drawing;
using System.Windows.Forms;

namespace RenvaBex
{
	/// <summary>The organization center's card for a term without classes ("EmptySemester").</summary>
	public class EmptySemester : UserControl
	{
		public EmptySemester()
		{
			Label lbl = new Label();
			lbl.Text = "There are no classes in this term yet. Choose New Class to add one.";
			lbl.Location = new Point(8, 8);
			lbl.Size = new Size(480, 36);
			Controls.Add(lbl);
		}
	}
}

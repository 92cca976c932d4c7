/*
 * Carries a notes string and a flag through an event; both are set once in the constructor and
 * exposed read-only.
 */
using System;

namespace CalvaZo
{
	/// <summary>
	/// Summary description for NotesEventArgs.
	/// </summary>
	public class NotesEventArgs : System.EventArgs
	{
		protected string notes;
		protected bool forNotes;
		
		public NotesEventArgs(string notes, bool forNotes)
		{
			this.notes = notes;
			this.forNotes = forNotes;
		}

		public string Notes
		{
			get
			{
				return notes;
			}
		}

		public bool IsNotes
		{
			get
			{
				return forNotes;
			}
		}
	}
}

// Stands in for NetSpell's suggestion dialog (NetSpell.SpellChecker.Forms), an outside library no
// registry serves: it shows the misspelt word in its sentence, the suggestions and a "Change to"
// box, and the buttons Ignore, Ignore All, Change, Change All, Delete and Cancel. Spelling shows it
// modally (owned by its Owner) for each word not in the dictionary.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NetSpell.SpellChecker.Forms
{
	internal enum SuggestionAction
	{
		Ignore, IgnoreAll, Replace, ReplaceAll, Delete, Cancel,
	}

	public class SuggestionForm : Form
	{
		private readonly TextBox context = new TextBox { Name = "TextBeingChecked", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, HideSelection = false };
		private readonly TextBox changeTo = new TextBox { Name = "ReplacementWord" };
		private readonly ListBox suggestions = new ListBox { Name = "Suggestions", IntegralHeight = false };
		private SuggestionAction action;

		public SuggestionForm()
		{
			Text = "Spell Check";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(430, 290);
			Controls.Add(new Label { Text = "Not in dictionary:", Location = new Point(10, 10), AutoSize = true });
			context.SetBounds(10, 28, 300, 70);
			Controls.Add(context);
			Controls.Add(new Label { Text = "Change to:", Location = new Point(10, 108), AutoSize = true });
			changeTo.SetBounds(10, 126, 300, 20);
			Controls.Add(changeTo);
			Controls.Add(new Label { Text = "Suggestions:", Location = new Point(10, 154), AutoSize = true });
			suggestions.SetBounds(10, 172, 300, 108);
			suggestions.SelectedIndexChanged += delegate
			{
				if (suggestions.SelectedItem != null)
					changeTo.Text = (string)suggestions.SelectedItem;
			};
			suggestions.DoubleClick += delegate { Choose(SuggestionAction.Replace); };
			Controls.Add(suggestions);
			int y = 28;
			Button(ref y, "IgnoreButton", "&Ignore", SuggestionAction.Ignore);
			Button(ref y, "IgnoreAllButton", "I&gnore All", SuggestionAction.IgnoreAll);
			y += 10;
			AcceptButton = Button(ref y, "ReplaceButton", "&Change", SuggestionAction.Replace);
			Button(ref y, "ReplaceAllButton", "Change A&ll", SuggestionAction.ReplaceAll);
			Button(ref y, "DeleteButton", "&Delete", SuggestionAction.Delete);
			y += 10;
			CancelButton = Button(ref y, "CancelButton", "Cancel", SuggestionAction.Cancel);
		}

		private Button Button(ref int y, string name, string text, SuggestionAction a)
		{
			Button b = new Button { Name = name, Text = text };
			b.SetBounds(325, y, 95, 24);
			b.Click += delegate { Choose(a); };
			Controls.Add(b);
			y += 30;
			return b;
		}

		private void Choose(SuggestionAction a)
		{
			action = a;
			DialogResult = a == SuggestionAction.Cancel ? DialogResult.Cancel : DialogResult.OK;
		}

		/// <summary>Shows word (at index in text) with its suggestions until the user chooses;
		/// with is the word to change it to.</summary>
		internal SuggestionAction Ask(string text, int index, string word, List<string> found, out string with)
		{
			context.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
			int shownIndex = index + Count(text, index);
			suggestions.Items.Clear();
			foreach (string s in found)
				suggestions.Items.Add(s);
			changeTo.Text = found.Count > 0 ? found[0] : word;
			if (found.Count > 0)
				suggestions.SelectedIndex = 0;
			action = SuggestionAction.Cancel;
			context.Select(Math.Min(shownIndex, context.TextLength), word.Length);
			if (Visible)
				Hide();
			ShowDialog(Owner);
			with = changeTo.Text;
			return action;
		}

		/// <summary>The '\r' characters the box adds before index (text may have bare '\n').</summary>
		private static int Count(string text, int index)
		{
			int n = 0;
			for (int i = 0; i < index && i < text.Length; i++)
				if (text[i] == '\n' && (i == 0 || text[i - 1] != '\r'))
					n++;
			return n;
		}
	}
}

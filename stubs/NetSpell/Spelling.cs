// Stands in for NetSpell's Spelling component (NetSpell.SpellChecker), an outside library no
// registry serves: SpellCheck goes through Text word by word; a word its Dictionary does not know
// is shown in the SuggestionForm with the dictionary's suggestions, and the user's choice (ignore,
// ignore all, change, change all, delete, cancel) is carried out on Text and told through the
// ReplacedWord and DeletedWord events, whose TextIndex is the word's place in Text. EndOfText is
// raised when the check reaches the end.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using NetSpell.SpellChecker.Dictionary;
using NetSpell.SpellChecker.Forms;

namespace NetSpell.SpellChecker
{
	public class Spelling : Component
	{
		public delegate void ReplacedWordEventHandler(object sender, ReplaceWordEventArgs e);
		public delegate void DeletedWordEventHandler(object sender, SpellingEventArgs e);
		public delegate void EndOfTextEventHandler(object sender, EventArgs e);

		public event ReplacedWordEventHandler ReplacedWord;
		public event DeletedWordEventHandler DeletedWord;
		public event EndOfTextEventHandler EndOfText;

		// Letters, marks and digits, with inner apostrophes ("don't"); a word with a digit in it
		// is not checked.
		private static readonly Regex WordPattern = new Regex(@"[\p{L}\p{M}\p{Nd}]+(?:['\u2019][\p{L}\p{M}]+)*");

		private string text = string.Empty;
		private WordDictionary dictionary;
		private SuggestionForm suggestionForm;
		private readonly HashSet<string> ignored = new HashSet<string>(StringComparer.Ordinal);
		private readonly Dictionary<string, string> replaceAll = new Dictionary<string, string>(StringComparer.Ordinal);

		public Spelling()
		{
		}

		public Spelling(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>The dictionary checked against (a WordDictionary on the "dic" folder beside
		/// the program when none is set).</summary>
		public WordDictionary Dictionary
		{
			get { return dictionary; }
			set { dictionary = value; }
		}

		/// <summary>The text to check; changes as words are changed or deleted.</summary>
		public string Text
		{
			get { return text; }
			set { text = value ?? string.Empty; }
		}

		/// <summary>The dialog that shows a misspelt word and its suggestions.</summary>
		public SuggestionForm SuggestionForm
		{
			get
			{
				if (suggestionForm == null || suggestionForm.IsDisposed)
					suggestionForm = new SuggestionForm();
				return suggestionForm;
			}
		}

		/// <summary>Checks Text from the start; false when the user cancelled, true when the end
		/// was reached.</summary>
		public bool SpellCheck()
		{
			if (dictionary == null)
				dictionary = new WordDictionary();
			int at = 0;
			while (true)
			{
				Match m = WordPattern.Match(text, at);
				if (!m.Success)
					break;
				string word = m.Value;
				at = m.Index + m.Length;
				if (HasDigit(word) || ignored.Contains(word) || dictionary.Contains(word))
					continue;
				string with;
				if (replaceAll.TryGetValue(word, out with))
				{
					at = Replace(m.Index, word, with);
					continue;
				}
				SuggestionForm form = SuggestionForm;
				SuggestionAction action = form.Ask(text, m.Index, word, dictionary.Suggest(word), out with);
				switch (action)
				{
					case SuggestionAction.Cancel:
						return false;
					case SuggestionAction.IgnoreAll:
						ignored.Add(word);
						break;
					case SuggestionAction.ReplaceAll:
						replaceAll[word] = with;
						at = Replace(m.Index, word, with);
						break;
					case SuggestionAction.Replace:
						at = Replace(m.Index, word, with);
						break;
					case SuggestionAction.Delete:
						text = text.Remove(m.Index, word.Length);
						at = m.Index;
						if (DeletedWord != null)
							DeletedWord(this, new SpellingEventArgs(word, m.Index));
						break;
				}
			}
			if (EndOfText != null)
				EndOfText(this, EventArgs.Empty);
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && suggestionForm != null)
				suggestionForm.Dispose();
			base.Dispose(disposing);
		}

		private int Replace(int index, string word, string with)
		{
			if (with == word)
				return index + word.Length;
			text = text.Remove(index, word.Length).Insert(index, with);
			if (ReplacedWord != null)
				ReplacedWord(this, new ReplaceWordEventArgs(word, with, index));
			return index + with.Length;
		}

		private static bool HasDigit(string word)
		{
			foreach (char c in word)
				if (char.IsDigit(c))
					return true;
			return false;
		}
	}

	/// <summary>A word and where it starts in the checked text.</summary>
	public class SpellingEventArgs : EventArgs
	{
		private readonly string word;
		private readonly int textIndex;

		public SpellingEventArgs(string word, int textIndex)
		{
			this.word = word;
			this.textIndex = textIndex;
		}

		public string Word
		{
			get { return word; }
		}

		public int TextIndex
		{
			get { return textIndex; }
		}
	}

	/// <summary>A word changed: Word was at TextIndex and ReplacementWord is there now.</summary>
	public class ReplaceWordEventArgs : SpellingEventArgs
	{
		private readonly string replacementWord;

		public ReplaceWordEventArgs(string word, string replacementWord, int textIndex) : base(word, textIndex)
		{
			this.replacementWord = replacementWord;
		}

		public string ReplacementWord
		{
			get { return replacementWord; }
		}
	}
}

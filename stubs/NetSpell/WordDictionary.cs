// Stands in for NetSpell's WordDictionary (NetSpell.SpellChecker.Dictionary), an outside library no
// registry serves: the dictionary a Spelling checks against, read from DictionaryFolder. The
// words and affix rules are a Hunspell dictionary (en-US.dic with en-US.aff: Debian's English
// one, which the project copies there), read and queried through the package WeCantSpell.Hunspell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NetSpell.SpellChecker.Dictionary
{
	public class WordDictionary : Component
	{
		private string folder;
		private WordList words;
		private string loadedFrom;

		public WordDictionary()
		{
		}

		public WordDictionary(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>The folder holding the dictionary; by default the "dic" folder beside the
		/// program.</summary>
		public string DictionaryFolder
		{
			get { return folder ?? Path.Combine(System.Windows.Forms.Application.StartupPath, "dic"); }
			set { folder = value; }
		}

		internal bool Contains(string word)
		{
			return Words.Check(word);
		}

		internal List<string> Suggest(string word)
		{
			return Words.Suggest(word).ToList();
		}

		/// <summary>Read on first use, and again when DictionaryFolder changes.</summary>
		private WordList Words
		{
			get
			{
				string dir = Folder(DictionaryFolder);
				if (words == null || loadedFrom != dir)
				{
					words = WordList.CreateFromFiles(Path.Combine(dir, "en-US.dic"), Path.Combine(dir, "en-US.aff"));
					loadedFrom = dir;
				}
				return words;
			}
		}

		/// <summary>The suite joins paths with '\'; on a system whose separator is '/', a folder
		/// that does not exist as written is taken with '/'.</summary>
		private static string Folder(string path)
		{
			if (Directory.Exists(path) || Path.DirectorySeparatorChar == '\\')
				return path;
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
	}
}

namespace NetSpell.SpellChecker.Dictionary.Phonetic
{
	/// <summary>The namespace of NetSpell's phonetic rules, which the word processor imports
	/// (WordProcDoc.FileEditViewMenus.cs) and uses nothing of; a namespace is only seen from outside through a type in it.</summary>
	internal static class Rules
	{
	}
}

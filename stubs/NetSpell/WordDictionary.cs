// Stands in for NetSpell's WordDictionary (NetSpell.SpellChecker.Dictionary), an outside library no
// registry serves: the dictionary a Spelling checks against, read from DictionaryFolder. The
// words and affix rules are a Hunspell dictionary (en-US.dic with en-US.aff, else the first .dic
// with a matching .aff in the folder), read and queried through the package WeCantSpell.Hunspell.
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
			List<string> found = Words.Suggest(word).ToList();
			// Words that sound like the one asked about come first; the order is kept otherwise.
			string key = Phonetic.Soundex.Key(word);
			return found.Where(w => Phonetic.Soundex.Key(w) == key).Concat(found.Where(w => Phonetic.Soundex.Key(w) != key)).ToList();
		}

		/// <summary>Read on first use, and again when DictionaryFolder changes.</summary>
		private WordList Words
		{
			get
			{
				string dir = Folder(DictionaryFolder);
				if (words == null || loadedFrom != dir)
				{
					string dic = Path.Combine(dir, "en-US.dic");
					if (!File.Exists(dic) || !File.Exists(Path.ChangeExtension(dic, ".aff")))
						dic = Directory.Exists(dir)
							? Directory.GetFiles(dir, "*.dic").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => File.Exists(Path.ChangeExtension(f, ".aff")))
							: null;
					if (dic == null)
						throw new FileNotFoundException("No dictionary (a .dic file with its .aff file) in " + dir);
					words = WordList.CreateFromFiles(dic, Path.ChangeExtension(dic, ".aff"));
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
	/// <summary>A word's Soundex key (the letter and three digits), by which suggestions that
	/// sound like the misspelt word are put first.</summary>
	internal static class Soundex
	{
		private const string Codes = "01230120022455012623010202";

		public static string Key(string word)
		{
			string w = new string((word ?? string.Empty).ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z').ToArray());
			if (w.Length == 0)
				return string.Empty;
			char[] key = { w[0], '0', '0', '0' };
			int n = 1;
			char last = Codes[w[0] - 'A'];
			for (int i = 1; i < w.Length && n < 4; i++)
			{
				char code = Codes[w[i] - 'A'];
				if (code != '0' && code != last)
					key[n++] = code;
				if (w[i] != 'H' && w[i] != 'W')
					last = code;
			}
			return new string(key);
		}
	}
}

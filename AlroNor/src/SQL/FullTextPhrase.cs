/*
 * One term of a BooleanList, rendered either as a full-text CONTAINS term or as a LIKE comparison.
 * The option flags choose the form: a plain quoted phrase, an inflectional FormsOf term, or two
 * phrases joined by NEAR. The two constructors make sure the NEAR flag and the presence of a
 * second phrase always agree.
 */
using System;

namespace AlroNor.SQL
{
	[Serializable]
	public class FullTextPhrase : BooleanListComponent
	{
		private string phrase;
		private string nearPhrase;
		private FullTextPhraseOptions options;

		public FullTextPhrase( string phrase, FullTextPhraseOptions options )
		{
			// Flags are tested with a bitwise AND. NEAR may be combined with other flags, but this
			// one-phrase constructor rejects any value that contains it.
			if ( (options & FullTextPhraseOptions.NEAR) > 0 ) throw new Exception( "You cannot use this constructor with 'FullTextPhraseOptions.NEAR' because it requires two terms" );

			this.phrase = phrase;
			this.options = options;
		}

		public FullTextPhrase( string phrase, FullTextPhraseOptions options, string nearPhrase )
		{
			if ( (options & FullTextPhraseOptions.NEAR) == 0 ) throw new Exception( "You can only use this constructor with 'FullTextPhraseOptions. NEAR' because it requires two terms" );

			this.phrase = phrase;
			this.options = options;
			this.nearPhrase = nearPhrase;
		}

		public FullTextPhraseOptions Type
		{
			get{ return options; }
		}

		public string Phrase
		{
			get{ return this.phrase; }
		}

		public string NearPhrase
		{
			get
			{
				// Lets the field be read only when the NEAR flag shows the two-phrase constructor
				// set it.
				if ( (this.options & FullTextPhraseOptions.NEAR ) == 0)
				{
					throw new Exception( "You can only use the NearPhrase property with 'FullTextPhraseOptions.NEAR' set" );
				}

				return nearPhrase;
			}
		}

		public string ToBooleanListString( BooleanListDestination destination, object searchCondition_ )
		{
			switch ( destination )
			{
				case BooleanListDestination.SQLContains:
					return this.ToBooleanListString_Contains();
				case BooleanListDestination.SQLLike:
					if ( searchCondition_ == null || searchCondition_.Equals( "" ) ) throw new Exception( "Search condition cannot be empty for a LIKE clause" );
					return this.ToBooleanListString_SQLLike( searchCondition_ );
				default: throw new Exception( "invalid destination" );
			}
		}

		public string ToBooleanListString_SQLLike( object searchCondition_ )
		{
			if ( searchCondition_ == null ) throw new Exception( "Search condition cannot be empty for a LIKE clause!" );

			// No wildcards are added, so LIKE matches the whole value unless the phrase itself
			// contains %. Quotes are doubled; for example, Title and O'Neil give Title LIKE
			// 'O''Neil'.
			return searchCondition_ + " LIKE '" + ( phrase == null ? phrase : phrase.Replace( "'", "''" ) ) + "'";
		}
		
		public string ToBooleanListString_Contains()
		{
			// Quotes are not doubled here; when this term sits in a BooleanList, its ToString
			// doubles the whole CONTAINS string.
			string phrase_ = phrase;
			bool addQuotes = true;

			if ( (this.options&FullTextPhraseOptions.SIMILARPHRASES ) > 0 )
			{
				throw new Exception( "Similar phrases not supported yet. Must be done manually" );
			}

			if ( (options & FullTextPhraseOptions.INFLECTIONAL ) > 0 )
			{
				// The phrase is already double-quoted inside FormsOf, so the outer quoting is
				// turned off below. For example, run gives FormsOf(Inflectional, "run").
				phrase_ = "FormsOf(Inflectional, \"" + phrase + "\")";
				addQuotes = false;
			}

			string quote = ( addQuotes ? "\"" : "" );
			
			if ( (options & FullTextPhraseOptions.NEAR) > 0 )
			{
				// Checked only on the NEAR path, since INFLECTIONAL on its own is accepted.
				// Without it, cat and dog give "cat" NEAR "dog".
				if ( (options & FullTextPhraseOptions.INFLECTIONAL) > 0 ) throw new Exception( "Cannot use FormsOfInflection along with the NEAR clause" );

				return quote + phrase_ + quote + " NEAR " + quote + this.NearPhrase + quote;
			}
			else
			{
				return quote + phrase_ + quote;
			}
		}
	}
}

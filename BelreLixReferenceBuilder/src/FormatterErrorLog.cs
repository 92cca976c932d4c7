/*
 * Typed list of FormattingError entries, with Add and an indexer that cast to and from the untyped
 * base list.
 */
using System.Collections;

namespace BelreLix.ReferenceBuilder
{
	public class FormatterErrorLog : CollectionBase
	{
		public FormatterErrorLog()
		{
		}

		public void Add(FormattingError error)
		{
			List.Add(error);
		}

		public virtual FormattingError this[int index]
		{
			get
			{
				return (FormattingError) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

	}
}

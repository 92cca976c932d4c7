/*
 * Groups constraints and tests them against one citation row as a single condition, combined by
 * AND or OR according to booleanType.
 */
using System;
using System.Collections;
using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{
	public class ConstraintCollection: CollectionBase
	{

		public ConstraintBooleanType booleanType = ConstraintBooleanType.AND;

		public ConstraintCollection()
		{
		}

		public void Add(IConstraint constraint)
		{
			List.Add(constraint);
		}

		public virtual IConstraint this[int index]
		{
			get
			{
				return (IConstraint) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// AND stops at the first false and OR stops at the first true, so later constraints are
		/// not evaluated; an empty list gives true for AND and false for OR.
		/// </summary>
		public bool IsMatch(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters)
		{
			if (booleanType == ConstraintBooleanType.AND)
			{
				foreach (IConstraint c in List)
				{
					if (!c.Evaluate(root, style, citationRow, errorLog, parameters)) return false;
				}
				return true;
			}
			else if (booleanType == ConstraintBooleanType.OR)
			{
				foreach (IConstraint c in List)
				{
					if (c.Evaluate(root, style, citationRow, errorLog, parameters)) return true;
				}
				return false;
			}
			else throw new Exception("Error");
		}
	}
}

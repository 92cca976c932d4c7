/*
 * Rules a checkbox validator can apply, here only at least one checked.
 */
using System;

namespace CalvaZo.Validation
{
	[Serializable]
	public enum CheckBoxValidatorRule
	{
		AtLeastOneChecked
	}
}

/*
 * Builds settings from a fixed five-part type string and casts whatever GenericFactory.Create
 * returns to IOutlinerForm.
 */
using System;

namespace CalvaZo
{
	/// <summary>
	/// Summary description for OutlinerFormFactory.
	/// </summary>
	public class OutlinerFormFactory
	{
		public static IOutlinerForm Create()
		{
			ObjectTypeSettings settings = new ObjectTypeSettings("ZalriVio.OutlinerForm, ZalriVio, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
			return (IOutlinerForm) GenericFactory.Create(settings);
		}
	}
}

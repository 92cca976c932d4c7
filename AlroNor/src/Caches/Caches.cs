/*
 * Holds process-wide copies of the authors table and the citation column types. Each is loaded on
 * first use and reused after that. UpdateCache stores the authors through the DataSet the cached
 * table belongs to, and it throws if nothing has been loaded yet.
 */
using System;

namespace AlroNor.Caches
{
	public abstract class AuthorsCache
	{
		protected static AlroNorSetTM.authorsDataTable authors_;

		public static AlroNorSetTM.authorsDataTable GetAuthorsCache()
		{
			if(authors_ == null)
			{
				authors_ = new AuthorsDB().LoadAllAuthors();
			}

			return authors_;
		}

		public static void UpdateCache()
		{
			if(authors_ == null)
				throw new Exception("Cache cannot be updated unless it has first been 'got'");

			AuthorsDB db = new AuthorsDB((AlroNorSetTM)authors_.DataSet);
			db.StoreAuthors();
		}
	}

	public abstract class CitationColumnsCache
	{
		protected static AlroNorSetTM.citation_columnsDataTable columns_;

		public static CitationFieldDataType LookupColumnType(string columnName)
		{
			if(columns_ == null)
			{
				columns_ = new CitationColumnsDB().LoadColumnDatatypes();
			}

			AlroNorSetTM.citation_columnsRow row = columns_.FindByCitation_Column_Name(columnName);

			if(row == null)
				throw new Exception("Cannot find a database column of type " + columnName);

			// The stored data type key is cast straight to CitationFieldDataType, so its numbers
			// must match the enum's values.
			return (CitationFieldDataType)row.Citation_DataType_Key;
		}
	}
}

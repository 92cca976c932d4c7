/*
 * Checks the database layer against live servers: the restore tool runs as a separate process,
 * then an author is inserted, renamed and deleted through AuthorsDB. Names carry a Guid suffix so
 * they are unique, and each step is confirmed by a fresh load rather than by the in-memory table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AlroNor;
using AlroNor.Caches;
using Xunit;

namespace Enterprise.Tests
{
	// Against the SQL Server stand-in and MariaDB that .ci/run starts (stubs/servers.sh).
	public class DatabaseTests
	{
		[Fact]
		public void RestoreDBInstallsBothDatabases()
		{
			// The restore tool runs under mono from the test's base directory; with shell execute
			// off, the process is started directly and can be waited on.
			ProcessStartInfo start = new ProcessStartInfo("mono", "RestoreDB.exe");
			start.UseShellExecute = false;
			start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			using (Process restore = Process.Start(start))
			{
				// Two minutes at most; a tool still running is killed so it does not outlive the
				// test, and the assertion then fails.
				bool exited = restore.WaitForExit(120000);
				if (!exited) restore.Kill();
				Assert.True(exited, "RestoreDB did not finish (an error dialog is open)");
			}
			// A fresh install holds no authors and an empty DeckMaster with exactly the Id and
			// Name columns.
			Assert.Empty(new AuthorsDB().LoadAllAuthors().Rows);
			DataTable decks = DataAccess.GetDataSetTM("SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)");
			Assert.Equal(new[] { "Id", "Name" }, decks.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			Assert.Empty(decks.Rows);
			Assert.Equal(3, DataAccess.GetAssignmentDS(1).Tables.Count);
		}

		[Fact]
		public void AdapterFillsAndStoresAuthorsWithTheirIdentity()
		{
			// As AuthorsCache does, on a table of its own (the cache is shared by the whole test run).
			AlroNorSetTM.authorsDataTable authors = new AuthorsDB().LoadAllAuthors();
			AuthorsDB db = new AuthorsDB((AlroNorSetTM)authors.DataSet);
			AlroNorSetTM.authorsRow added = authors.AddauthorsRow("Kernighan, Brian" + Guid.NewGuid());
			// The dataset refuses a duplicate author name at once with ConstraintException, before
			// anything reaches the server.
			Assert.Throws<ConstraintException>(() => authors.AddauthorsRow(added.author));
			db.StoreAuthors();
			// SELECT @@identity gave the row its key in the database.
			Assert.True(added.author_id > 0);
			// A new AuthorsDB loads from the server, so this confirms the stored row rather than
			// the local one.
			AlroNorSetTM.authorsRow stored = new AuthorsDB().LoadAllAuthors().FindByauthor_id(added.author_id);
			Assert.Equal(added.author, stored.author);

			added.author = "Ritchie, Dennis" + Guid.NewGuid();
			db.StoreAuthors();
			Assert.Equal(added.author, new AuthorsDB().LoadAllAuthors().FindByauthor_id(added.author_id).author);

			authors.FindByauthor_id(added.author_id).Delete();
			db.StoreAuthors();
			// stored and added share one author_id, so either names the deleted row.
			Assert.Null(new AuthorsDB().LoadAllAuthors().FindByauthor_id(stored.author_id));
		}
	}
}

/*
 * Each test gets a temporary SQLite file with 250 file-system log rows and a table whose name
 * holds a quote. The tests check that SqLiteData lists the tables and columns, counts rows, and
 * reads them in order across pages, and that it disposes its connection when the file is not a
 * database.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using AnalyzeUI.NodeViews.Core;
using Xunit;

namespace AnalyzeUI.Tests
{
	public class SqLiteDataTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID in the name gives each test instance its own file in the temporary folder.
		/// </summary>
		private readonly string file = Path.Combine(Path.GetTempPath(), $"fsevents-{Guid.NewGuid():N}.db");

		public SqLiteDataTests()
		{
			using var connection = new SQLiteConnection($"Data Source = {this.file};");
			connection.Open();
			using (var create = new SQLiteCommand(
				"create table fsevent (ID integer, event_id integer, path text, flags integer, node_id integer, source text, type integer);" +
				"create table [it's] (name text)", connection))
				create.ExecuteNonQuery();
			// One transaction holds all the inserts and commits them together.
			using var transaction = connection.BeginTransaction();
			using var insert = new SQLiteCommand("insert into fsevent values (@id, @id, @path, @flags, 0, 'fseventsd', 1)", connection);
			for (var id = 1; id <= 250; id++)
			{
				insert.Parameters.Clear();
				insert.Parameters.AddWithValue("@id", id);
				insert.Parameters.AddWithValue("@path", $"/private/var/{id}.TXT");
				insert.Parameters.AddWithValue("@flags", 0x01008000);
				insert.ExecuteNonQuery();
			}
			using var quoted = new SQLiteCommand("insert into [it's] values (@name)", connection);
			quoted.Parameters.AddWithValue("@name", "a");
			quoted.ExecuteNonQuery();
			transaction.Commit();
		}

		public void Dispose()
		{
			// Pooled connections can keep the file open, so the pools are cleared before
			// File.Delete.
			SQLiteConnection.ClearAllPools();
			File.Delete(this.file);
		}

		[Fact]
		public void ReadsTheFileSystemLogTablePageByPage()
		{
			using var data = new SqLiteData(this.file);

			Assert.Equal(new[] { "fsevent", "it's" }, data.TableNames.OrderBy(name => name));
			Assert.Equal(new[] { "ID", "event_id", "path", "flags", "node_id", "source", "type" }, data.GetColumns("fsevent"));
			Assert.Equal(250, data.GetCount("fsevent"));

			var list = data.GetList("fsevent");
			Assert.Equal(250, list.Count);
			// Rows on both sides of the page boundary, and the last row of the third page.
			Assert.Equal(100L, ((DataRow)list[99])["ID"]);
			Assert.Equal(101L, ((DataRow)list[100])["ID"]);
			Assert.Equal("/private/var/250.TXT", ((DataRow)list[249])["path"]);
			// The full sequence 1 to 250 shows that no row is lost or repeated where the pages
			// join.
			Assert.Equal(Enumerable.Range(1, 250).Select(id => (long)id), list.Cast<DataRow>().Select(row => (long)row["ID"]));
		}

		[Fact]
		public void ReadsATableWhoseNameHoldsAQuote()
		{
			using var data = new SqLiteData(this.file);

			Assert.Equal(new[] { "name" }, data.GetColumns("it's"));
			Assert.Equal(1, data.GetCount("it's"));
			Assert.Equal("a", data.GetData("it's", 0, 10)[0]["name"]);
		}

		[Fact]
		public void ClosesTheConnectionWhenTheFileIsNotADatabase()
		{
			File.WriteAllText(this.file, "not a database");
			var disposed = false;
			// The flag becomes true once a DisposedConnection event is raised, which shows the
			// constructor disposed the connection it opened before it threw.
			SQLiteConnectionEventHandler changed = (sender, e) => disposed |= e.EventType == SQLiteConnectionEventType.DisposedConnection;
			SQLiteConnection.Changed += changed;
			try
			{
				Assert.Throws<SQLiteException>(() => new SqLiteData(this.file));
			}
			finally
			{
				// The handler is removed in finally, so a failed assertion does not leave it
				// attached to the static event.
				SQLiteConnection.Changed -= changed;
			}

			Assert.True(disposed);
		}
	}
}

/*
 * Opens a SQLite database file and reads its table names, column names, row counts and pages of
 * rows. SqLiteList presents one table as a read-only IList that a view can index without loading
 * the whole table. The list asks for the row count once and fetches rows in pages of 100 on first
 * access. Every page stays cached for the list's lifetime, so later changes to the table are not
 * seen. Lists use their owner's open connection and can only be read until that SqLiteData is
 * disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace AnalyzeUI.NodeViews.Core
{
	public class SqLiteList : IList
	{
		private readonly SqLiteData sqLiteData;
		private readonly string tableName;

		public object SyncRoot { get; } = new();

		public SqLiteList(SqLiteData sqLiteData, string tableName)
		{
			this.sqLiteData = sqLiteData;
			this.tableName = tableName;
		}

		public void CopyTo(Array array, int index)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Filled on the first Count read; pages maps a page number to its 100 rows.
		/// </summary>
		private int? count;
		private readonly Dictionary<int, DataRowCollection> pages = new();
		private const int pageSize = 100;

		public int Count
		{
			// The long count from GetCount is narrowed to int.
			get => count ??= (int)sqLiteData.GetCount(tableName);
		}

		public bool IsSynchronized => false;

		public int Add(object value)
		{
			throw new NotImplementedException();
		}

		public bool Contains(object value)
		{
			return true;
		}

		public void Clear()
		{
			throw new NotImplementedException();
		}

		public int IndexOf(object value)
		{
			return 0;
		}

		public void Insert(int index, object value)
		{
			throw new NotImplementedException();
		}

		public void Remove(object value)
		{
			throw new NotImplementedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		public object this[int index]
		{
			get
			{
				// Example: index 250 is page 2, fetched once with offset 200, and row 50 of that
				// page is returned.
				var pageIndex = index / pageSize;
				if (!pages.ContainsKey(pageIndex))
				{
					pages[pageIndex] = sqLiteData.GetData(tableName, pageIndex * pageSize, pageSize);
				}

				return pages[pageIndex][index - pageIndex * pageSize];
			}
			set => throw new NotImplementedException();
		}

		public IEnumerator GetEnumerator()
		{
			// Enumeration goes through the indexer, so it loads and caches every page.
			for (var i = 0; i < Count; i++)
				yield return this[i];
		}

		public bool IsReadOnly => true;
		public bool IsFixedSize => true;
	}

	public class SqLiteData : IDisposable
	{
		private readonly SQLiteConnection connection;

		public IReadOnlyCollection<string> TableNames { get; }

		public SqLiteData(string dbFile)
		{
			connection = new SQLiteConnection("Data Source = " + dbFile + ";");
			connection.Open();

			try
			{
				DataSet dataSet = new DataSet();
				// sqlite_master lists one row per schema object; only rows of type 'table' are
				// read.
				using var command = new SQLiteCommand("select name from sqlite_master where type='table'", connection);
				using var dataAdapter = new SQLiteDataAdapter(command);
				dataAdapter.Fill(dataSet);
				var names = new List<string>();
				// The list is published first and filled afterwards; it is the same object, so
				// TableNames ends up complete.
				TableNames = names;
				foreach (DataRow row in dataSet.Tables[0].Rows) names.Add(row[0].ToString());
			}
			catch
			{
				// A file that is not a database fails here: close the connection before the error leaves.
				connection.Dispose();
				throw;
			}
		}

		public void Dispose()
		{
			connection.Close();
			connection.Dispose();
		}

		/// <summary>
		/// Doubles single quotes so the name can sit inside a single-quoted SQL literal, e.g. a'b
		/// becomes a''b; null stays null.
		/// </summary>
		private static string Quote(string tableName)
		{
			return tableName?.Replace("'", "''");
		}

		public IReadOnlyCollection<string> GetColumns(string tableName)
		{
			var columns = new List<string>();

			DataSet dataSet = new DataSet();
			// Table_Info returns one row per column, and field 1 of each row is the column name.
			using var command = new SQLiteCommand($"Pragma Table_Info('{Quote(tableName)}')", connection);
			using var dataAdapter = new SQLiteDataAdapter(command);
			dataAdapter.Fill(dataSet);
			foreach (DataRow row in dataSet.Tables[0].Rows) columns.Add(row[1].ToString());

			return columns;
		}

		public long GetCount(string tableName)
		{
			DataSet dataSet = new DataSet();
			using var command = new SQLiteCommand($"select Count(*) from '{Quote(tableName)}'", connection);
			using var dataAdapter = new SQLiteDataAdapter(command);
			dataAdapter.Fill(dataSet);
			// SQLite returns Count(*) as a 64-bit integer, which matches the unboxing cast to
			// long.
			return (long)dataSet.Tables[0].Rows[0][0];
		}

		public DataRowCollection GetData(string tableName, int offset, int count)
		{
			DataSet dataSet = new DataSet();
			using var command =
				new SQLiteCommand($"select * from '{Quote(tableName)}' LIMIT {count} OFFSET {offset}", connection);
			using var dataAdapter = new SQLiteDataAdapter(command);
			dataAdapter.Fill(dataSet);
			return dataSet.Tables[0].Rows;
		}

		public SqLiteList GetList(string tableName)
		{
			return new SqLiteList(this, tableName);
		}
	}
}

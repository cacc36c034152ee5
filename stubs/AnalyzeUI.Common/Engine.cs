// Stand-in for the application's engine data model, the AnalyzeKit parser and search types, and
// the file-type checker: plain in-memory data that a host fills.
using System;
using System.Collections.Generic;
using System.Linq;
using AnalyzeKit.Factory.Parser;
using AnalyzeUI.Engine.Models.Data.Sources;
using LUE.Navigator.Region;

namespace AnalyzeUI.Engine.Models.Data
{
	/// <summary>
	/// One node of the analysis tree; <see cref="ViewName"/> names the view the view service opens for it.
	/// </summary>
	public class DataNode
	{
		public string Header { get; set; }
		public object Icon { get; set; }
		public int Total { get; set; }
		public int TotalRecovery { get; set; }
		public string ViewName { get; set; }
		public NodeContext Context { get; } = new();
		public NodeParser Parser { get; set; }
		public EngineContext EngineContext { get; set; }
		public List<DataNode> Nodes { get; } = new();
	}

	public class NodeContext
	{
		private readonly Dictionary<string, object> values = new();

		public void Set(string key, object value)
		{
			this.values[key] = value;
		}

		public T Get<T>(string key)
		{
			return this.Get(key, () => default(T));
		}

		/// <summary>
		/// The value under the key, or the fallback's value when there is none of type T.
		/// </summary>
		public T Get<T>(string key, Func<T> fallback)
		{
			return this.values.TryGetValue(key, out var value) && value is T typed ? typed : fallback();
		}
	}

	public class EngineContext
	{
		public DataContext DataContext { get; set; }
		public RegionManager RegionManager { get; set; }
	}

	public class DataContext
	{
		public List<DataNode> Nodes { get; } = new();

		/// <summary>
		/// The first node, depth first, whose child nodes are file systems (they carry "fsIndex").
		/// </summary>
		public DataNode FindFilesystemNode()
		{
			return Find(this.Nodes);
		}

		private static DataNode Find(IEnumerable<DataNode> nodes)
		{
			foreach (var node in nodes)
			{
				if (node.Nodes.Any(child => child.Context.Get<object>("fsIndex") != null))
					return node;
				if (Find(node.Nodes) is { } found)
					return found;
			}
			return null;
		}
	}
}

namespace AnalyzeUI.Engine.Models.Data.Sources
{
	public class Data
	{
		public int Id { get; set; }
		public object Obj { get; set; }
	}

	public class DataSource
	{
		private readonly List<Data> records;

		public string PackagePath { get; }

		public DataSource(string packagePath, IEnumerable<Data> records)
		{
			this.PackagePath = packagePath;
			this.records = records.ToList();
		}

		/// <summary>
		/// The records: every record held here is a normal one, none a recovered deletion.
		/// </summary>
		public List<Data> GetAll(bool normal, bool deleted)
		{
			return normal ? this.records.ToList() : new List<Data>();
		}
	}
}

namespace AnalyzeUI.Engine.Models.Data.FileSystem
{
	public class FileSystemNode
	{
		public string PackagePath { get; set; }
		public string LocalPath { get; set; }
	}

	public class NetworkNode
	{
		public string PackagePath { get; set; }
		public string AbsolutePath { get; set; }
	}
}

namespace AnalyzeKit.Factory.Parser
{
	/// <summary>
	/// The fields a parser gives its records, each with its property path and media type.
	/// </summary>
	public class NodeParser
	{
		public List<ParserField> Fields { get; } = new();
	}

	public class ParserField
	{
		public string Key { get; set; }
		public string Type { get; set; }
	}
}

namespace AnalyzeKit.Factory.Search
{
	public class SearchFileSystemNode
	{
		public int FsIndex { get; set; }
		public string AbsolutePath { get; set; }
	}
}

namespace AnalyzeUI.FileTypeChecker
{
	public enum FileCategory
	{
		Unknown,
		Image,
		Video,
	}
}

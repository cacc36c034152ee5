// Stand-in for the LUE framework's services: the service registry, logging, the application's
// dispatcher and path helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace LUE.Services
{
	public static class Service
	{
		private static readonly Dictionary<Type, object> instances = new();

		public static void Register<T>(T instance)
		{
			instances[typeof(T)] = instance;
		}

		/// <summary>
		/// The instance registered for the type, or null when none is.
		/// </summary>
		public static object Get(Type type)
		{
			return instances.TryGetValue(type, out var instance) ? instance : null;
		}

		public static Lazy<T> GetServiceLazy<T>()
		{
			return new Lazy<T>(() => (T)Get(typeof(T)));
		}
	}
}

namespace LUE.Logging
{
	public static class Log
	{
		public static void Error(string message, Exception exception)
		{
			Console.Error.WriteLine($"{message}: {exception}");
		}
	}
}

namespace LUE
{
	public static class MyApp
	{
		public static Dispatcher Dispatcher => Application.Current.Dispatcher;
	}
}

namespace LUE.IO
{
	public static class PathExtensions
	{
		public static string Combine(this string path, string more) => Path.Combine(path, more);

		public static bool FileExists(this string path) => File.Exists(path);

		public static string GetFolder(this string path) => Path.GetDirectoryName(path);
	}
}

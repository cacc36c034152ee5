// Stand-in for the LUE framework's binder: a notifying model base with a value store per
// property, and an asynchronous command.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LUE.Binder
{
	public class Model : INotifyPropertyChanged
	{
		private readonly Dictionary<string, object> values = new();

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public T GetValue<T>([CallerMemberName] string propertyName = null)
		{
			return this.values.TryGetValue(propertyName, out var value) ? (T)value : default;
		}

		/// <summary>
		/// The stored value; on the first read, the initial value is made and stored.
		/// </summary>
		public T GetValue<T>(Func<T> initial, [CallerMemberName] string propertyName = null)
		{
			if (this.values.TryGetValue(propertyName, out var value))
				return (T)value;
			var first = initial();
			this.values[propertyName] = first;
			return first;
		}

		public void SetValue<T>(T value, [CallerMemberName] string propertyName = null)
		{
			if (this.values.TryGetValue(propertyName, out var old) && Equals(old, value))
				return;
			this.values[propertyName] = value;
			this.OnPropertyChanged(propertyName);
		}

		public void SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return;
			field = value;
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// One command per property, made on its first read.
		/// </summary>
		public AsyncCommand<T> GetAsyncCommand<T>(Func<T, Task> execute, [CallerMemberName] string propertyName = null)
		{
			return this.GetValue(() => new AsyncCommand<T>(execute), propertyName);
		}
	}

	public class AsyncCommand<T> : ICommand
	{
		private readonly Func<T, Task> execute;

		public AsyncCommand(Func<T, Task> execute)
		{
			this.execute = execute;
		}

		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter) => true;

		public async void Execute(object parameter)
		{
			await this.execute(parameter is T value ? value : default);
		}
	}
}

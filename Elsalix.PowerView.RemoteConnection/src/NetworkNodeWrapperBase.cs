using System;
using System.ComponentModel;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// A hop whose values are read from the TCP manager (and, in subclasses, from other sources).
	/// Any change of a watched source is reported as a change of every shown value, so bound
	/// controls read them again.
	/// </summary>
	public abstract class NetworkNodeWrapperBase : INetworkNode
	{
		private static readonly string[] ShownProperties = { "Status", "Message", "IP", "Port", "AutoRetrying", "AutoRetryingSeconds" };

		protected NetworkNodeWrapperBase(ITcpConnectionManager manager)
		{
			Manager = manager;
			Watch(manager);
		}

		protected ITcpConnectionManager Manager { get; }

		public abstract string Name { get; }
		public abstract NetworkStatus Status { get; }
		public abstract string Message { get; }
		public abstract string IP { get; }
		public abstract int Port { get; }

		public virtual bool AutoRetrying
		{
			get { return false; }
		}

		public virtual int AutoRetryingSeconds
		{
			get { return 0; }
		}

		/// <summary>
		/// The text RemoteStatusConnected, -Error, -Waiting or -Unknown for a status.
		/// </summary>
		protected static string GetStatusText(NetworkStatus status)
		{
			switch (status)
			{
				case NetworkStatus.Success:
					return Localization.GetString("RemoteStatusConnected");
				case NetworkStatus.Error:
					return Localization.GetString("RemoteStatusError");
				case NetworkStatus.Waiting:
					return Localization.GetString("RemoteStatusWaiting");
				default:
					return Localization.GetString("RemoteStatusUnknown");
			}
		}

		protected void Watch(INotifyPropertyChanged source)
		{
			source.PropertyChanged += Source_PropertyChanged;
			_watched = _watched + (() => source.PropertyChanged -= Source_PropertyChanged);
		}

		private Action _watched;

		private void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			foreach (string property in ShownProperties)
			{
				OnPropertyChanged(property);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void Dispose()
		{
			_watched?.Invoke();
			_watched = null;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}

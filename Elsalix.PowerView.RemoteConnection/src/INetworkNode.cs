/*
 * Describes one node of a connection path: its name, address, port, retry state, a message and one
 * of four NetworkStatus values.
 */
namespace Elsalix.PowerView.RemoteConnection
{
	using System;
	using System.ComponentModel;

	public interface INetworkNode : IDisposable, INotifyPropertyChanged
	{
		string Name { get; }
		NetworkStatus Status { get; }
		string Message { get; }
		string IP { get; }
		int Port { get; }
		bool AutoRetrying { get; }
		int AutoRetryingSeconds { get; }
	}

	public enum NetworkStatus
	{
		Idle,
		Waiting,
		Success,
		Error
	}
}

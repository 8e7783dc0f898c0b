/*
 * Registers a client port with a server and can be stopped; it exposes its configuration and
 * latest registration result, and raises DataReceived with itself and a result.
 */
namespace Elsalix.PowerView.RemoteConnection
{
	using Elsalix.PowerView.Common;
	using Elsalix.PowerView.Connections;
	using System.ComponentModel;

	public interface IServerNotifier : INotifyPropertyChanged
	{
		void RegisterClient(int port);
		void Stop();
		IRemoteServerConfiguration Config { get; }
		IServerRegistrationResult State { get;  }
		event EventHandlerExt<IServerNotifier, IServerRegistrationResult> DataReceived;
	}
}

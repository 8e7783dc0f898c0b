/*
 * Provides a null-object ICommListener: one shared instance whose BytesSent and BytesReceived do
 * nothing. The private constructor keeps Instance as the only object.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class DummyCommListener : ICommListener
    {
        private static readonly DummyCommListener _instance = new DummyCommListener();
        public static DummyCommListener Instance { get { return _instance; } }

        public void BytesSent(byte[] bytes)
        {
        }
        public void BytesReceived(byte[] bytes)
        {
        }

        private DummyCommListener()
        {
        }
    }
}

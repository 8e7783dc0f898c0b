using System;

// Stand-in: the remoting contract of the external LCD simulator, which is not part of the program
// and no registry serves. Written from SimulatorPortWrapper's calls only (see README).
namespace SterLcdRemoting
{
    public interface IPQSimulatedHandshake
    {
        HandshakeBuffer ReadBuffer();
        void ClearBuffers();
        void ExecuteCommand(byte[] command);
    }

    /// <summary>
    /// The bytes the simulated instrument has sent since the last read.
    /// </summary>
    [Serializable]
    public class HandshakeBuffer
    {
        public byte[] Buffer { get; set; }
    }
}

// Stand-in for RJCP.IO.Ports' line settings: the parity, stop-bit and handshake choices, passed on to System.IO.Ports.
namespace RJCP.IO.Ports
{
    public enum Parity
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }

    public enum StopBits
    {
        One,
        One5,
        Two
    }

    public enum Handshake
    {
        None,
        XOn,
        Rts,
        RtsXOn
    }
}

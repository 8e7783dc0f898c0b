/*
 * Event data that hands a parser state to event handlers.
 */
using System;

namespace Elsalix.PowerView.Connections
{
  public class ParserStateEventArgs : EventArgs
  {
    public ParserState State { get; }
    public ParserStateEventArgs(ParserState state)
    {
      State = state;
    }
  }
}

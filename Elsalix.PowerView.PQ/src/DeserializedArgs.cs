/*
 * Event arguments pairing a file name with a payload of type T2; both are set only in the
 * constructor.
 */
using System;

namespace Elsalix.PowerView.PQ
{
    public class DeserializedArgs<T2> : EventArgs
    {
        public string FileName { get; private set; }
        public T2 Data { get; }

        public DeserializedArgs(string fileName, T2 args)
        {
            FileName = fileName;
            this.Data = args;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elsalix.PowerView.Common;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// This class implement byte serial to string & primitive types parser
    /// It is imperative that we have a data source for serialization & some roles for parsing the raw data
    /// In this case, we need a mechanism to convert a int32 into a 4-byte array and vice-versa
    /// </summary>
    public class BinaryQueue
    {
        /// <summary>
        /// Sets the byte order that StartsWithCommand and SeekCommandAndSkipBefore expect in each
        /// command word. Every constructor that takes no byte order uses Swapped.
        /// </summary>
        public enum ByteOrder
        {
            Normal = 0,
            Swapped = 1,
            Isolated = 2,
            LittleEndian = Normal,
            BigEndian = Swapped,
        };

        private const int DefaultCapacity = 64 * 1024;
        private const double DefaultGrowthFactor = 1.5; // when adding items, the buffer grows by this factor
        /// <summary>
        /// Together with the 65 536 minimum capacity, this makes every growth step add at least 6
        /// 553 bytes.
        /// </summary>
        private const double MinimumGrowthFactorAllowed = 1.1;
        private const double DefaultTrimThreshold = 0.5; // if the first element is disposed pass the 50% of capacity -> perform a trim
        private const double MinimumTrimThresholdAllowed = 0.2;
        /// <summary>
        /// Limits each trim copy: at 65 536 bytes, no more than 19 660 bytes are moved.
        /// </summary>
        private const double MaximumTrimDataLength = 0.3; // trim only if data is under 30% of total capacity - even if first element is disposed pass the 50% of capacity, 

        // attributes used during RawSerialization/Deserialization
        private RawSerializer rawSerializer;
        /// <summary>
        /// TryToDeserialize and CanDeserialize both set this value and GetDeserializedObject reads
        /// it. Whichever of those two ran last decides how many bytes GetDeserializedObject skips.
        /// </summary>
        private int sizeOfSerializedObject = 0;
        private Type typeOfSerializedObject = null;

        // overall buffer settings
        private volatile int capacity;
        /// <summary>
        /// Unread bytes are buffer[firstItemPosition] up to buffer[lastItemPosition - 1]. The rule
        /// 0 &lt;= firstItemPosition &lt;= lastItemPosition &lt;= capacity holds, and capacity
        /// equals buffer.Length. After construction these positions change only under lock(this).
        /// </summary>
        private volatile int firstItemPosition;
        private volatile int lastItemPosition;
        private double growthFactor;
        private double trimThreshold;
        private bool disposed;
        private ByteOrder commandByteOrder;
        private byte[] buffer;

        /// <summary>
        /// Return printable data bytes (just for debugging, filter the command bytes which comes with POWERVIEW ...
        /// </summary>
        public string StartingBytes
        {          
            get 
            {
                if (Length > 0)
                {
                    // Shows at most the first 4 bytes as lowercase hex, each followed by a space,
                    // plus "..." when more are queued, for example "81 42 00 10 ...".
                    int howmanyBytesToPeek = 4;
                    if (Length < howmanyBytesToPeek)
                        howmanyBytesToPeek = Length;
                    byte[] Starting = Peek(howmanyBytesToPeek);
                    StringBuilder allBytes = new StringBuilder();
                    for (int i = 0; i < howmanyBytesToPeek; i++)
                    {
                        allBytes.Append(Starting[i].ToString("x2"));
                        allBytes.Append(" ");
                    }
                    if (Length > howmanyBytesToPeek)
                        allBytes.Append("...");

                    return allBytes.ToString();
                }
                else
                    return "(queue empty)";                
            }
        }
        /// <summary>
        /// Determine if the Garbage collector did destroy this object or not
        /// </summary>
        public bool Disposed
        {
            get { return disposed; }
        }


    #region Properties Accessors
        /// <summary>
        /// Values below 65 536, or not above the stored data, are adjusted by SetCapacity rather
        /// than rejected.
        /// </summary>
        public int Capacity
        {
            get { return capacity; }
            set { SetCapacity(value); }
        }
        public double TrimThreshold
        {
            set
            {
                // Values below 0.2 are raised to 0.2. A threshold of 1 or more turns automatic
                // trimming off, since firstItemPosition never exceeds capacity.
                if (value < MinimumTrimThresholdAllowed )
                    trimThreshold = MinimumTrimThresholdAllowed;
                else
                    trimThreshold = value;
            }

            get { return trimThreshold; }
        }
        public double GrowthFactor
        {
            set
            {
                // Values below 1.1 are raised to 1.1; there is no upper bound.
                if (value < MinimumGrowthFactorAllowed)
                    growthFactor = MinimumGrowthFactorAllowed;
                else
                    growthFactor = value;
            }
            get { return growthFactor; }
        }
        public ByteOrder CommandByteOrder
        {
            get { return commandByteOrder; }
            set { commandByteOrder = value; }
        }
    #endregion Properties Accessors


    #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryQueue"/> class.
        /// </summary>
        public BinaryQueue() : this(DefaultCapacity, DefaultGrowthFactor, DefaultTrimThreshold, ByteOrder.Swapped)
        { }


        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryQueue"/> class filled with the given data.
        /// </summary>
        /// <param name="data">Initial content of the queue.</param>
        public BinaryQueue(byte[] data)
        {
            // The array is adopted without copying. The capacity computed below always differs
            // from data.Length, so Array.Resize moves the content into a new array and later
            // enqueues never write into the caller's array.
            buffer = data;
            // GrowthFactor must be set before Capacity, because SetCapacity multiplies
            // lastItemPosition by it when the data fills the requested size, and an unset factor
            // is 0. lastItemPosition is also set before Capacity so SetCapacity keeps every given
            // byte. For example, 100 000 bytes give a capacity of 150 000, while 100 bytes give
            // the 65 536 minimum.
            GrowthFactor = DefaultGrowthFactor;
            TrimThreshold = DefaultTrimThreshold;
            CommandByteOrder = ByteOrder.Swapped;
            lastItemPosition = buffer.Length;
            Capacity = data.Length;

            // raw deserialize
            rawSerializer = new RawSerializer();

            Log.InitSuccess(this);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryQueue"/> class.
        /// </summary>
        /// <param name="initialCapacity">Size of the initial buffer.</param>
        public BinaryQueue(int initialCapacity) : this (initialCapacity, DefaultGrowthFactor, DefaultTrimThreshold, ByteOrder.Swapped)
        { }


        /// <summary>
        /// Initializes a new instance of the BufferedQueue class.
        /// </summary>
        /// <param name="initialCapacity">Size of the initial buffer.</param>
        /// <param name="growthFactor">Growth factor.</param>
        public BinaryQueue(int initialCapacity, double growthFactor) : this(initialCapacity, growthFactor, DefaultTrimThreshold, ByteOrder.Swapped)
        { }


        /// <summary>
        /// Initializes a new instance of the BufferedQueue class.
        /// </summary>
        /// <param name="initialCapacity">Size of the initial buffer.</param>
        public BinaryQueue(int initialCapacity, ByteOrder commandByteOrder) : this(initialCapacity, DefaultGrowthFactor, DefaultTrimThreshold, commandByteOrder)
        { }


        /// <summary>
        /// Initializes a new instance of the BufferedQueue class.
        /// </summary>
        /// <param name="commandByteOrder">Order in which bytes in command words are sent</param>
        public BinaryQueue(ByteOrder commandByteOrder) : this(DefaultCapacity, DefaultGrowthFactor, DefaultTrimThreshold, commandByteOrder)
        { }


        /// <summary>
        /// Initializes a new instance of the BufferedQueue class.
        /// </summary>
        /// <param name="initialCapacity">Size of the initial buffer.</param>
        /// <param name="growthFactor">Growth factor.</param>
        /// <param name="trimThreshold">set queue's maximum size in bytes</param>
        /// <param name="commandByteOrder">
        /// if cmdorder = NORMAL, the command 8142 come like this in the queue, 81-42
        /// so, some commands are coming with the high byte first (normal) or the high byte 
        /// comes the from to the second (reverse order) ..
        /// In C#, we have:
        ///     commands messages are sent in revese order to C# library
        ///     extended commands are sent in normal order
        ///     generic data are sent with normal order
        /// </param>
        public BinaryQueue(int initialCapacity, double growthFactor, double trimThreshold, ByteOrder commandByteOrder) 
        {
            // configure queue's capacity            
            SetCapacity(initialCapacity);

            // configure queue's parameters
            GrowthFactor = growthFactor;
            TrimThreshold = trimThreshold;

            // init other stuff
            CommandByteOrder = commandByteOrder;
            // SetCapacity above ran while lastItemPosition was still 0. Its growth branch is the
            // only one that reads GrowthFactor, so it could not be reached before the factor was
            // set.
            Clear();

            // raw deserialize
            rawSerializer = new RawSerializer();

            Log.InitSuccess(this);
        }
    #endregion Constructors




    #region Adjust Buffer Size

        /// <summary>
        /// Adjust the Queue size to the Default value 
        /// </summary>
        private void SetCapacity()
        {
            SetCapacity(DefaultCapacity);
        }


        /// <summary>
        /// Sets the capacity of the buffer - adjusted by the growth factor
        /// </summary>
        /// <param name="newCapacity">The new capacity - verify the grown factor to increase</param>
        private void SetCapacity(int newCapacity)
        {
            /* Make sure we are using at least the minimum capacity
             * to avoid excessive dynamic memory reallocation calls
             * 64Kb capacity is the minimmum allowed */
            int AdjustedCapacity = newCapacity;
            // Requests below 64 KiB are raised to 65 536, so the buffer never shrinks below that
            // size.
            if (AdjustedCapacity < DefaultCapacity)
            {
                AdjustedCapacity = DefaultCapacity;
            }


            /* Buffer capacity can't be lesser than the last item pointer,
             * we should give a new chance to the request and increase the buffer size
             * by the grow factor */
            if (AdjustedCapacity <= lastItemPosition)
            {
                // A request that leaves no room beyond the stored data becomes lastItemPosition
                // times GrowthFactor, so stored bytes are never cut off. For example, with last at
                // 80 000, a request of 70 000 and factor 1.5 give 120 000.
                AdjustedCapacity = (int)(lastItemPosition * GrowthFactor);
            }


            /* Adjust attributes and resize the buffer accordingly */
            capacity = AdjustedCapacity;
            if (buffer == null)
            {
                buffer = new byte[AdjustedCapacity];
                // The first allocation returns without logging the property change.
                return;
            }
            else if (buffer.Length != AdjustedCapacity)
            {
                // Array.Resize keeps the bytes from index 0 onward, so both positions stay valid.
                Array.Resize(ref buffer, AdjustedCapacity);
            }

            Log.PropertyChanged(this, "Capacity", AdjustedCapacity);
        }
    #endregion Adjust Buffer Size




    #region Debugging & Trimming

        /// <summary>
        /// Return the overall buffer information in text mode
        /// </summary>
        /// <param name="Prefix">any specific comment to debug</param>
        /// <returns>detailed information in string</returns>
        private string GetTraceInfo(string Prefix)
        {
            // Placeholder {1} puts Length first, ahead of capacity.
            return Prefix + String.Format(", LENGTH={1:D4} (capacity={0:D4}, first={2:D4}, last={3:D4})", capacity.ToString(), Length.ToString(), firstItemPosition.ToString(), lastItemPosition.ToString());
        }


        /// <summary>
        /// Tracing hook for buffer actions; does nothing in this build
        /// </summary>
        /// <param name="messages">itenrary of the action performed</param>
        private void DetailedTrace(params string[] messages)
        {
        }


        /// <summary>
        /// Check if buffer should trim its data and actually do it, if needed
        /// </summary>
        private void CheckTrimThreshold()
        {
            // check if incoming data should trim data stream
            if ((firstItemPosition > (TrimThreshold * capacity)) &&
                (Length < (MaximumTrimDataLength * capacity)))
            {
                // A trim needs two conditions: the consumed head is past TrimThreshold of
                // capacity, and the unread data is under 30% of capacity. This keeps every move
                // small. With 65 536 bytes and threshold 0.5, firstItemPosition must exceed 32 768
                // while fewer than 19 661 bytes are queued.
                DetailedTrace("Trim threshold exceeded, started trimming");
                // Source and destination overlap in the same array, and Array.Copy handles this as
                // if copying through a temporary array. Unread bytes move to index 0 and both
                // positions drop by the old firstItemPosition. Callers must already hold the lock.
                Array.Copy(buffer, firstItemPosition, buffer, 0, (lastItemPosition - firstItemPosition));
                lastItemPosition -= firstItemPosition;
                firstItemPosition = 0;
                DetailedTrace("Trimming successful");
            }
        }
    #endregion




    #region Enqueue

        /// <summary>
        /// Enqueue one char - convert it to ASCII and enqueue it to a specific stream
        /// </summary>
        /// <param name="singleElement"></param>
        public void Enqueue(char singleElement)
        {
            // ASCII encoding turns any non-ASCII character into '?' (0x3F), so this always yields
            // exactly one byte.
            Enqueue(System.Text.Encoding.ASCII.GetBytes(new char[] { singleElement })[0]);
        }


        /// <summary>
        /// Enqueue one byte
        /// </summary>
        /// <param name="singleElement"></param>
        public void Enqueue(byte singleElement)
        {
            // The lock is on the instance itself. The monitor is re-entrant, so nested locks in
            // called members do not block, and outside code locking on this queue shares the same
            // monitor.
            lock (this)
            {
                // check for enqueue overflow
                if (AvailableCapacity < 1)
                    CheckTrimThreshold();
                if (AvailableCapacity < 1)
                {
                    // Room counts only from lastItemPosition to capacity, so a full tail first
                    // tries a trim to reclaim consumed head space. If the trim conditions are not
                    // met, the array grows. With capacity at least 65 536 and factor at
                    // least 1.1, each step adds at least 6 553 bytes.
                    SetCapacity((int)(GrowthFactor * capacity));
                }

                // enqueue single byte
                buffer[lastItemPosition++] = singleElement;
            }

            // DetailedTrace has an empty body, but the arguments at each call site, including
            // ToString calls, are still evaluated.
            DetailedTrace("Enqueue single");
        }


        /// <summary>
        /// Enqueue a byte array
        /// </summary>
        /// <param name="arrayOfElements"></param>
        public void Enqueue(byte[] arrayOfElements)
        {
            Enqueue(arrayOfElements, arrayOfElements.Length);
        }

        /// <summary>
        /// Enqueue a command code as two bytes
        /// </summary>
        /// <param name="command">Command code</param>
        public void Enqueue(UInt16 command)
        {
            // The high byte goes first, so 0x8142 is written as 81 42.
            Enqueue((byte)(command >> 8));
            Enqueue((byte)command);
        }


        /// <summary>
        /// Enqueue a byte array containing a known number of elements
        /// </summary>
        /// <param name="arrayOfElements"></param>
        public void Enqueue(byte[] arrayOfElements, int numberOfElementsToEnqueue)
        {
            lock (this)
            {
                // check for enqueue overflow
                if (AvailableCapacity < numberOfElementsToEnqueue)
                {

                    int Border;
                    // The new capacity is at least the required end position times GrowthFactor.
                    // Example with capacity 65 536, last 60 000 and factor 1.5: adding 10 000
                    // bytes gives 98 304. Adding 50 000 needs 110 000, which is above 98 304, so
                    // the capacity becomes 165 000.
                    if ((numberOfElementsToEnqueue + lastItemPosition) > (GrowthFactor * capacity))
                    {
                        Border = numberOfElementsToEnqueue + lastItemPosition;
                    }
                    else
                    {
                        Border = capacity;
                    }

                    SetCapacity((int)(GrowthFactor * Border));
                }

                // enqueue byte array
                Array.Copy(arrayOfElements, 0, buffer, lastItemPosition, numberOfElementsToEnqueue);
                lastItemPosition += numberOfElementsToEnqueue;
            }

            DetailedTrace("Enqueue ", numberOfElementsToEnqueue.ToString(), " items");
        }
    #endregion Enqueue




    #region Dequeue

        /// <summary>
        /// Return a byte array containing the information dequeued
        /// Release the buffer size, if needed
        /// </summary>
        /// <param name="length">How many bytes the calling should expect to dequeue</param>
        /// <returns></returns>
        public byte[] Dequeue(int length)
        {
            byte[] result = new byte[length];

            // When fewer than length bytes are queued, nothing is consumed and the exception is
            // thrown. The array allocated above is replaced by TryToDequeue.
            if (TryToDequeue(ref result, length))
                return result;
            else
                throw new ArgumentOutOfRangeException("Queue length: " + Length.ToString() + ", requested: " + length.ToString());
        }


        /// <summary>
        /// Dequeues all bytes available in the queue
        /// </summary>
        /// <returns>The bytes found in the queue</returns>
        public byte[] DequeueAll()
        {
            lock (this)
            {
                byte[] Result = new byte[Length];
                // On an empty queue, TryToDequeue with length 0 succeeds and this returns a
                // zero-length array.
                if (TryToDequeue(ref Result, Result.Length)) {
                    return Result;
                }
                else {
                    return new byte[0];
                }
            }
        }


        /// <summary>
        /// Dequeues all items and converts them to a string.
        /// </summary>
        /// <returns>The bytes found in the queue as a string</returns>
        public string DequeueToString()
        {
            lock (this)
            {
                return Encoding.ASCII.GetString(DequeueAll());
            }
        }


        /// <summary>
        /// Try to return the first byte
        /// </summary>
        /// <param name="returnByte">Where the function should place the output result</param>
        /// <returns>True it has disposed the information successfully</returns>
        public bool TryToDequeue(ref byte returnByte)
        {
            lock (this)
            {
                // check for existing item
                if (Length >= 1)
                {
                    // dequeue item and increment inner circular queue pointer
                    returnByte = buffer[firstItemPosition++];

                    DetailedTrace("Dequeue single byte");
                    return true;
                }
                else
                    return false;
            }
         }


        /// <summary>
        /// Try to return the first 2 items of the queue
        /// </summary>
        /// <param name="returnInt16">Where the function should place the output result</param>
        /// <returns>True it has disposed the information successfully</returns>
        public bool TryToDequeue(ref UInt16 returnInt16)
        {
            lock (this)
            {
                // check for at least 2 items on queue
                if (Length >= 2)
                {
                    // Big-endian: the first byte read is the high byte, so 12 34 gives 0x1234. C#
                    // evaluates the two post-increments left to right, which fixes this order.
                    returnInt16 = (UInt16)((buffer[firstItemPosition++] << 8) + buffer[firstItemPosition++]);
                    DetailedTrace("Dequeue single int16");
                    return true;
                }
                else
                    return false;
            }
        }
        public bool TryToDequeue(ref UInt32 returnInt32)
        {
            lock (this)
            {
                // check for at least 4 items on queue
                if (Length >= 4)
                {
                    // Big-endian: each new byte shifts the earlier ones up, so the first byte read
                    // ends in the highest position.
                    for (int i = 0; i < 4; i++)
                        returnInt32 = (returnInt32 << 8) + buffer[firstItemPosition++];

                    DetailedTrace("Dequeue single int32");
                    return true;
                }
                else
                    return false;
            }
         }
        public bool TryToDequeue(ref UInt64 returnInt64)
        {
            lock (this)
            {
                DetailedTrace("Dequeue single int64 BEGIN");

                // check for at least 8 items on queue
                if (Length >= 8)
                {
                    for (int i = 0; i < 8; i++)
                        returnInt64 = (returnInt64 << 8) + buffer[firstItemPosition++];

                    return true;
                }
                else
                    return false;
            }
        }


        /// <summary>
        /// Try to retirieve a specific number of bytes
        /// </summary>
        /// <param name="byteArray">array where should be stored</param>
        /// <param name="numberOfItemsToReturn">number of bytes to return</param>
        /// <returns>True if successful</returns>
        public bool TryToDequeue(ref byte[] byteArray, int numberOfItemsToReturn)
        {
            lock (this)
            {
                // make sure we have required number of items to dequeue
                if (Length >= numberOfItemsToReturn)
                {
                    // The caller's array reference is replaced by a new array of exactly the
                    // requested size, and the old array is left untouched.
                    byteArray = new byte[numberOfItemsToReturn];
                    Array.Copy(buffer, firstItemPosition, byteArray, 0, numberOfItemsToReturn);
                    firstItemPosition += numberOfItemsToReturn;
                    // The head is advanced before the trim check so the check counts the bytes
                    // just consumed.
                    CheckTrimThreshold();
                    DetailedTrace("Dequeued ", numberOfItemsToReturn.ToString(), " items as byte[]");
                    return true;
                }
                else
                    return false;
            }
        }


        /// <summary>
        /// Try to convet N bytes into a structure
        /// </summary>
        /// <param name="AnyStruct">object</param>
        /// <returns>True if successful</returns>
        public bool TryToDeserialize(System.Type AnyStruct)
        {
            // evaluate structure size in ram
            sizeOfSerializedObject = System.Runtime.InteropServices.Marshal.SizeOf(AnyStruct);
            typeOfSerializedObject = AnyStruct;

            DetailedTrace("TryToDeserialize struct size=", sizeOfSerializedObject.ToString());

            lock (this)
            {
                // No bytes are consumed here; GetDeserializedObject removes them afterwards. The
                // size and type are stored even when this returns false.
                if (Length >= sizeOfSerializedObject)
                {
                    // raw deserialize
                    return rawSerializer.TryDeserialization(buffer, firstItemPosition, AnyStruct);
                }
                else
                    return false;
            }
        }


        /// <summary>
        /// Check if the queue has enough bytes to construct the given struct
        /// </summary>
        /// <param name="AnyStruct"></param>
        /// <returns></returns>
        public bool CanDeserialize(System.Type AnyStruct)
        {
            // This also overwrites the stored size and type that GetDeserializedObject relies on.
            if (AnyStruct != null)
            {
                sizeOfSerializedObject = Marshal.SizeOf(AnyStruct);
                typeOfSerializedObject = AnyStruct;
                return Length >= sizeOfSerializedObject;
            }
            else
            {
                Log.DebugWriteLine(this, "AnyStruct is null !!");
                return false;
            }
        }


        /// <summary>
        /// Return the object if "TryToDeserialize" was successfully called
        /// </summary>
        /// <returns>object</returns>
        public object GetDeserializedObject()
        {
            lock (this)
            {
                // This skips the size stored by the last TryToDeserialize or CanDeserialize call.
                // The result of Skip is ignored, so if fewer bytes are queued, nothing is removed.
                Skip(sizeOfSerializedObject);
 
                /* Log received structs */
                if (Log.LogAllStructs == true)
                {
                    Log.LogStruct(this, typeOfSerializedObject, rawSerializer.GetObject());
                }
 
                return rawSerializer.GetObject();
            }
        }


        /// <summary>
        /// Disposes a specific number of bytes from the first position
        /// Release the memory buffer, if needed
        /// </summary>
        /// <param name="numberOfItemsToSkip"></param>
        /// <returns>True if successful</returns>
        public bool Skip(int numberOfItemsToSkip) 
        {
            lock (this)
            {
                // make sure we have required number of items to dequeue
                if (Length >= numberOfItemsToSkip)
                {
                    firstItemPosition += numberOfItemsToSkip;
                    // Skipping zero bytes always succeeds and can still trigger a trim.
                    CheckTrimThreshold();
                    DetailedTrace("Skip ", numberOfItemsToSkip.ToString(), " items");
                    return true;
                }
                else
                {
                    DetailedTrace("Tried to skip ", numberOfItemsToSkip.ToString(), " items but buffer too small");
                    return false;
                }
            }
        }


        /// <summary>
        /// Trims the collection according to the trim threshold
        /// </summary>
        public void Trim()
        {
            lock (this)
            {
                CheckTrimThreshold();
            }
        }


        /// <summary>
        /// Removes a number of bytes from the end of the queue
        /// </summary>
        /// <param name="numberOfItemsToTrimFromEnd"></param>
        /// <returns></returns>
        public bool TrimEnd(int numberOfItemsToTrimFromEnd)
        {
            lock (this)
            {
                if (Length >= numberOfItemsToTrimFromEnd)
                {
                    // Drops the newest bytes. The head does not move, so no trim is checked.
                    lastItemPosition -= numberOfItemsToTrimFromEnd;
                    DetailedTrace("Trim ", numberOfItemsToTrimFromEnd.ToString(), " items");
                    return true;
                }
                else
                {
                    DetailedTrace("Tried to trim ", numberOfItemsToTrimFromEnd.ToString(), " items but buffer too small");
                    return false;
                }
            }
        }


        /// <summary>
        /// Returns the first item without removing it
        /// </summary>
        /// <returns>The next item in the queue</returns>
        public byte Peek()
        {
            lock (this)
            {
                if (Length > 0)
                {
                    DetailedTrace("Peek single");
                    return buffer[firstItemPosition];
                }
                else
                    throw new InvalidOperationException("The queue is empty");
            }
        }


        /// <summary>
        /// Returns an array of items in the queue without removing it.
        /// </summary>
        /// <param name="numberOfItemsToReturn">Number of items to return</param>
        /// <returns>The items in the queue</returns>
        public byte[] Peek(int numberOfItemsToReturn)
        {
            lock (this)
            {
                // Throws whenever fewer bytes are queued than requested, not only when the queue
                // is empty; Peek(0) returns an empty array.
                if (Length >= numberOfItemsToReturn)
                {
                    var output = new byte[numberOfItemsToReturn];
                    Array.Copy(buffer, firstItemPosition, output, 0, numberOfItemsToReturn);
                    return output;
                }
                else
                    throw new InvalidOperationException("The queue is empty");
            }
        }


        /// <summary>
        /// Current number of elements in the queue - return the last position minus the first one
        /// </summary>
        public int Length
        {
            get
            {
                lock (this)
                {
                    return (lastItemPosition - firstItemPosition);
                }
            }
        }


        /// <summary>
        /// Total available capacity - this mcan be increased by the growth factor
        /// </summary>
        public int AvailableCapacity
        { 
            // Counts only the space after the last byte and leaves out consumed space at the head.
            // There is no lock here; Enqueue reads this under its own lock.
            get { return (capacity - lastItemPosition); }
        }
        /// <summary>
        /// Clears the queue.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                // The buffer and capacity are kept, and old bytes are not zeroed.
                firstItemPosition = 0;
                lastItemPosition = 0;
            }

            Log.DebugWriteLine(this, "Buffer cleared");
        }


        /// <summary>
        /// True if the queue holds any data
        /// </summary>
        public bool ContainsData
        {
            get
            {
                lock (this)
                {
                    return (Length > 0);
                }
            }
        }


        /// <summary>
        /// Discards data from the beginning of queue until it starts with the required string
        /// </summary>
        /// <param name="data">Data to look for</param>
        public void SkipUntil(params byte[] data)
        {
            lock (this)
            {
                // Bytes are removed one at a time and no trim is checked. An empty pattern matches
                // at once. If the pattern never appears, the queue is emptied, including a tail
                // that holds only the start of the pattern, because StartsWith fails whenever the
                // pattern is longer than the remaining data.
                while ((Length > 0) && !StartsWith(data))
                {
                        firstItemPosition++; // delete byte from buffer
                }
            }
        }


        /// <summary>
        /// Discards data from the beginning of queue until it starts with the required string
        /// </summary>
        /// <param name="MainCommand">16-bit command code</param>
        public void SkipUntil(UInt16 MainCommand)
        {
            lock (this)
            {
                // This relies on StartsWith(UInt16), which expects the low byte first regardless
                // of CommandByteOrder. A single leftover byte is always discarded.
                while ((Length > 0) && !StartsWith(MainCommand))
                {
                    firstItemPosition++; // delete byte from buffer
                }
            }
        }


        /// <summary>
        /// Discards data from the beginning of queue until next byte starts with the given one
        /// </summary>
        /// <param name="startingByte"></param>
        public void SkipUntil(byte startingByte)
        {
            lock (this)
            {
                // Stops at the first occurrence of the byte; otherwise the queue is emptied.
                while ((Length > 0) && !StartsWith(startingByte))
                {
                    firstItemPosition++; // delete byte from buffer
                }
            }
        }


        /// <summary>
        /// Determines whether the queue contains the specified data.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>
        /// <c>true</c> if it contains the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(params byte[] data)
        {
            int patternLength = data.Length;
            lock (this)
            {
                if (patternLength > Length)
                {
                    return false;
                }
                // Every start offset from 0 to Length minus the pattern length is tried, comparing
                // byte by byte. An empty pattern always matches, even on an empty queue.
                for (int startingIndex = 0; startingIndex <= (Length - data.Length); startingIndex++)
                {
                    int matchedCount = 0;
                    for (int firstPosition = firstItemPosition + startingIndex; ((matchedCount < patternLength) && (data[matchedCount] == buffer[firstPosition])); matchedCount++, firstPosition++)
                    {
                    }
                    if (matchedCount == patternLength)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified byte pattern
        /// </summary>
        /// <param name="data">Specified byte pattern</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWith(params byte[] data)
        {
            int patternLength = data.Length;
            lock (this)
            {
                if (patternLength > Length)
                {
                    return false;
                }
                int matchedCount = 0;
                int firstIndex;
                // Comparison stops at the first differing byte, and an empty pattern matches.
                for (firstIndex = firstItemPosition; ((matchedCount < patternLength) && (data[matchedCount] == buffer[firstIndex])); matchedCount++, firstIndex++)
                {
                }
                return (matchedCount == patternLength);
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified byte
        /// </summary>
        /// <param name="singleByte">Specified byte pattern</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWith(byte singleByte)
        {
            lock (this)
            {
                if (Length < 1)
                {
                    return false;
                }
                return (buffer[firstItemPosition] == singleByte);
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified 16-bit command code
        /// </summary>
        /// <param name="MainCommand">Specified 16-bit command code</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWith(UInt16 MainCommand)
        {
            lock (this)
            {
                if (Length < 2)
                {
                    return false;
                }
                // This check ignores CommandByteOrder and always expects the low byte at the
                // front, so 0x8142 matches 42 81. StartsWithCommand is the variant that follows
                // the configured order.
                return (
                    (buffer[firstItemPosition + 1] == (byte)(MainCommand >> 8)) &&
                    (buffer[firstItemPosition + 0] == (byte)MainCommand));
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that ends with the specified Crc16 code
        /// </summary>
        /// <param name="Crc">CRC-16 code</param>
        /// <returns>true if it ends with the specified data; otherwise</returns>
        public bool EndsWith(UInt16 Crc)
        {
            lock (this)
            {
                if (Length < 2)
                {
                    return false;
                }
                // The CRC is expected high byte first at the tail, so 0x1234 matches a queue
                // ending in 12 34.
                return (
                    (buffer[lastItemPosition - 1] == (byte)Crc) &&
                    (buffer[lastItemPosition - 2] == (byte)(Crc >> 8)));
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that ends with the specified byte[] pattern
        /// </summary>
        /// <param name="ByteArray">Specified byte[] pattern</param>
        /// <returns>true if it ends with the specified data</returns>
        public bool EndsWith(byte[] ByteArray)
        {
            int length = ByteArray.Length;
            lock (this)
            {
                if (length > Length)
                {
                    return false;
                }
                int matchedCount = 0;
                int lastIndex;
                for (lastIndex = lastItemPosition - length; ((matchedCount < length) && (ByteArray[matchedCount] == buffer[lastIndex])); matchedCount++, lastIndex++)
                {
                }
                return (matchedCount == length);
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that ends with the specified ASCII string
        /// </summary>
        /// <param name="Message">Specified ASCII string</param>
        /// <returns>true if it ends with the specified data</returns>
        public bool EndsWith(string Message)
        {
            lock (this)
            {
                // ASCII encoding produces one byte per character, so this character count equals
                // the byte count. The lock is released before EndsWith(byte[]), which checks the
                // length again. ASCII turns non-ASCII characters into '?'.
                if (Length < Message.Length)
                    return false;
            }

            byte[] result = new ASCIIEncoding().GetBytes(Message);
            return EndsWith(result);
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified 32-bit extended command code
        /// </summary>
        /// <param name="ExtCommand1">First part of the 32-bit extended command code</param>
        /// <param name="ExtCommand2">Second part of the 32-bit extended command code</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWith(UInt16 ExtCommand1, UInt16 ExtCommand2)
        {
            lock (this)
            {
                if (Length < 4)
                {
                    return false;
                }
                // Each word is checked low byte first, whatever CommandByteOrder is: 0x1234 and
                // 0x5678 match 34 12 78 56.
                return (
                    (buffer[firstItemPosition + 1] == (byte)(ExtCommand1 >> 8)) &&
                    (buffer[firstItemPosition + 0] == (byte)ExtCommand1) &&
                    (buffer[firstItemPosition + 3] == (byte)(ExtCommand2 >> 8)) &&
                    (buffer[firstItemPosition + 2] == (byte)ExtCommand2));
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified 16-bit command code
        /// </summary>
        /// <param name="MainCommand">Specified 16-bit command code</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWithCommand(UInt16 MainCommand)
        {
            lock (this)
            {
                if (Length < 2)
                {
                    return false;
                }
                // In Swapped order the high byte of the command comes first, so 0x8142 matches 81
                // 42. In Normal order the low byte comes first, so 0x8142 matches 42 81.
                // Enqueue(UInt16) writes the high byte first, so a command written by it is found
                // here only in Swapped order.
                if (CommandByteOrder == ByteOrder.Swapped)
                {
                    return (
                        (buffer[firstItemPosition + 0] == (byte)(MainCommand >> 8)) &&
                        (buffer[firstItemPosition + 1] == (byte)MainCommand));
                }
                else
                {
                    return (
                        (buffer[firstItemPosition + 1] == (byte)(MainCommand >> 8)) &&
                        (buffer[firstItemPosition + 0] == (byte)MainCommand));
                }
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified 32-bit extended command code
        /// </summary>
        /// <param name="ExtCommand1">First part of the 32-bit extended command code</param>
        /// <param name="ExtCommand2">Second part of the 32-bit extended command code</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWithCommand(UInt16 ExtCommand1, UInt16 ExtCommand2)
        {
            lock (this)
            {
                if (Length < 4)
                {
                    return false;
                }
                if (CommandByteOrder == ByteOrder.Swapped)
                {
                    return (
                        (buffer[firstItemPosition + 0] == (byte)(ExtCommand1 >> 8)) &&
                        (buffer[firstItemPosition + 1] == (byte)ExtCommand1) &&
                        (buffer[firstItemPosition + 2] == (byte)(ExtCommand2 >> 8)) &&
                        (buffer[firstItemPosition + 3] == (byte)ExtCommand2));
                }
                else
                {
                    return (
                        (buffer[firstItemPosition + 1] == (byte)(ExtCommand1 >> 8)) &&
                        (buffer[firstItemPosition + 0] == (byte)ExtCommand1) &&
                        (buffer[firstItemPosition + 3] == (byte)(ExtCommand2 >> 8)) &&
                        (buffer[firstItemPosition + 2] == (byte)ExtCommand2));
                }
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified 16-bit command code
        /// and 32-bit extended command code.
        /// </summary>
        /// <param name="MainCommand">Specified 16-bit command code</param>
        /// <param name="ExtCommand1">First part of the 32-bit extended command code</param>
        /// <param name="ExtCommand2">Second part of the 32-bit extended command code</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWithCommand(UInt16 MainCommand, UInt16 ExtCommand1, UInt16 ExtCommand2)
        {
            lock (this)
            {
                if (Length < 6)
                {
                    return false;
                }
                if (CommandByteOrder == ByteOrder.Swapped)
                {
                    return (
                        (buffer[firstItemPosition + 0] == (byte)(MainCommand >> 8)) &&
                        (buffer[firstItemPosition + 1] == (byte)MainCommand) &&
                        (buffer[firstItemPosition + 2] == (byte)(ExtCommand1 >> 8)) &&
                        (buffer[firstItemPosition + 3] == (byte)ExtCommand1) &&
                        (buffer[firstItemPosition + 4] == (byte)(ExtCommand2 >> 8)) &&
                        (buffer[firstItemPosition + 5] == (byte)ExtCommand2));
                }
                else
                {
                    return (
                        (buffer[firstItemPosition + 1] == (byte)(MainCommand >> 8)) &&
                        (buffer[firstItemPosition + 0] == (byte)MainCommand) &&
                        (buffer[firstItemPosition + 3] == (byte)(ExtCommand1 >> 8)) &&
                        (buffer[firstItemPosition + 2] == (byte)ExtCommand1) &&
                        (buffer[firstItemPosition + 5] == (byte)(ExtCommand2 >> 8)) &&
                        (buffer[firstItemPosition + 4] == (byte)ExtCommand2));
                }
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the specified ASCII string
        /// </summary>
        /// <param name="Message">Specified ASCII string</param>
        /// <returns>
        /// <c>true</c> if it starts with the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool StartsWith(string Message)
        {
            lock (this)
            {
                // ASCII produces one byte per character, so this count equals the byte count;
                // StartsWith(byte[]) checks it again under its own lock.
                if (Length < Message.Length)
                    return false;
            }

            byte[] result = new ASCIIEncoding().GetBytes(Message);
            return StartsWith(result);
        }




        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified byte pattern
        /// and disposes it from the queue in that case
        /// </summary>
        /// <param name="ByteArray">Specified byte[] pattern</param>
        /// <returns></returns>
        public bool SkipIfStartsWith(byte[] ByteArray)
        {
            if (StartsWith(ByteArray) == true)
            {
                Skip(ByteArray.Length);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified 16-bit command code
        /// and disposes it from the queue in that case
        /// </summary>
        /// <param name="MainCommand">Specified byte[] pattern</param>
        /// <returns></returns>
        public bool SkipIfStartsWith(UInt16 MainCommand)
        {
            if (StartsWith(MainCommand) == true)
            {
                // These are the two bytes matched by StartsWith(UInt16), low byte first.
                Skip(2);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified 32-bit extended command code
        /// and disposes it from the queue in that case
        /// </summary>
        /// <param name="ExtCommand1">First part of the extended command code</param>
        /// <param name="ExtCommand2">Second part of the extended command code</param>
        /// <returns></returns>
        public bool SkipIfStartsWith(UInt16 ExtCommand1, UInt16 ExtCommand2)
        {
            if (StartsWith(ExtCommand1, ExtCommand2) == true)
            {
                Skip(4);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified 16-bit command code
        /// and disposes it from the queue in that case
        /// </summary>
        /// <param name="MainCommand">Specified byte[] pattern</param>
        /// <returns></returns>
        public bool SkipIfStartsWithCommand(UInt16 MainCommand)
        {
            if (StartsWithCommand(MainCommand) == true)
            {
                // These two bytes were matched in CommandByteOrder.
                Skip(2);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Seeks a command with the specified parameters and skips until a found command
        /// </summary>
        /// <param name="MainCommand">Specified byte[] pattern</param>
        /// <param name="ExtCommand1">First part of the extended command code</param>
        /// <param name="ExtCommand2">Second part of the extended command code</param>
        /// <returns>True if command is found, otherwise false</returns>
        public bool SeekCommandAndSkipBefore(UInt16 MainCommand, UInt16 ExtCommand1, UInt16 ExtCommand2)
        {
            int cnt = 0;

            lock (this)
            {
                // Every call copies the whole queue for this log entry.
                Log.FlushHexData(this, Peek(Length), Length, "Buffer before skipping (" + Length.ToString() + " bytes)");

                // A found command is left at the front, not consumed. The loop ends once fewer
                // than 6 bytes remain, so on false up to 5 trailing bytes stay queued, and they
                // may be the start of the command.
                while (Length >= 6)
                {
                    if (StartsWithCommand(MainCommand, ExtCommand1, ExtCommand2) == true)
                    {
                        Log.DebugWriteLine(this, "Skipped " + cnt.ToString() + " items before the main command");
                        return true;
                    }
                    else
                    {
                        // Skip may trim, which moves bytes inside the array but keeps the same
                        // queued byte at the front.
                        Skip(1);
                        cnt++;
                    }
                }

            }

            return false;
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified 32-bit extended command code
        /// and disposes it from the queue in that case
        /// </summary>
        /// <param name="ExtCommand1">First part of the extended command code</param>
        /// <param name="ExtCommand2">Second part of the extended command code</param>
        /// <returns></returns>
        public bool SkipIfStartsWithCommand(UInt16 ExtCommand1, UInt16 ExtCommand2)
        {
            if (StartsWithCommand(ExtCommand1, ExtCommand2) == true)
            {
                Skip(4);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks if there is data in the queue that starts with the sepecified ASCII string
        /// and disposes it from the queue in that case
        /// </summary>
        /// <param name="Message">Specified ASCII string</param>
        /// <returns></returns>
        public bool SkipIfStartsWith(string Message)
        {
            if (StartsWith(Message) == true)
            {
                // ASCII produces one byte per character, so Message.Length is the number of bytes
                // matched.
                Skip(Message.Length);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Disposes the queue and its content from memory.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Prevents the finalizer's logging from running after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
        protected void Dispose(bool disposing)
        {
            // This only sets the flag; the buffer stays allocated.
            disposed = true;
        }

    #endregion Dequeue



        /// <summary>
        /// Gets or sets the item with the specified i - indexer
        /// </summary>
        /// <value>The value of the specified position of the inner buffer</value>
        public byte this[int i]
        {
            // Index 0 is the oldest queued byte, and only indices below Length refer to queued
            // data.
            get { lock (this) { return buffer[firstItemPosition + i]; } }
            set { lock (this) { buffer[firstItemPosition + i] = value; } }
        }

        /// <summary>
        /// Used to determine when the GC collect this object
        /// </summary>
        ~BinaryQueue()
        {
            Log.DestructorStarted(this);
            Dispose(false);
            Log.ObjectDisposed(this);
        }
    }
}

/*
 * Base class for parsing one fixed-layout native struct out of a receive buffer. GetRawObject
 * checks the section cookie, confirms the struct fits, deserializes it, folds its bytes into the
 * running CRCs and reduces the remaining length. GetParserResult then passes a successful object
 * to Process. Process first hands the object to the subclass through AcceptRawObject, then
 * produces either record output or intermediate data output. Subclasses supply the struct type and
 * the cookie. The static helpers keep CRC16 and remaining-length bookkeeping consistent for
 * callers outside this flow.
 */
using System;
using System.Runtime.InteropServices;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public abstract class NativeData : INativeData
    {
        /// <summary>
        /// Replaced on every GetRawObject call, so subclass hooks see the state of the call
        /// currently being parsed.
        /// </summary>
        protected StateData stateData;

        public ParserResult GetParserResult(ParserExceptionHandling parserExceptionHandling,
            BinaryQueue receiveBuffer, StateData stateData, IntermediateData pqIntermediateData,
            PQDataSingleRecord pqDataSingleRecord)
        {
            object rawObject = null;
            // rawObject is non-null only when the result is Success.
            ParserResult result = GetRawObject(parserExceptionHandling, receiveBuffer, stateData, out rawObject);

            if (result == ParserResult.Success)
            {
                // Cookie, size and deserialization failures return their result without calling
                // any subclass hook.
                Process(rawObject, pqIntermediateData, pqDataSingleRecord);
            }

            return result;
        }

        public void Process(object rawObject, IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
        {
            AcceptRawObject(rawObject);
            // A supplied record selects the record path; without one, the intermediate data path
            // runs.
            if (pqDataSingleRecord != null)
            {
                ReturnPqRecord(pqIntermediateData, pqDataSingleRecord);
                return;
            }
            ReturnPqData(pqIntermediateData);
        }

        public ParserResult GetParserResult(ParserExceptionHandling parserExceptionHandling,
            BinaryQueue receiveBuffer, StateData stateData, IntermediateData pqIntermediateData)
        {
            // Passing a null record makes Process take the ReturnPqData path.
            return GetParserResult(parserExceptionHandling, receiveBuffer, stateData, pqIntermediateData, null);
        }

        public ParserResult GetRawObject(ParserExceptionHandling parserExceptionHandling,
            BinaryQueue receiveBuffer, StateData stateData, out object rawObject)
        {
            rawObject = null;
            this.stateData = stateData;

            // The cookie is checked before any size test; a NO_COOKIE subclass passes this step
            // immediately.
            ParserResult cookieResult = CookieHelper.Check(Cookie(), receiveBuffer, parserExceptionHandling);
            if (cookieResult != ParserResult.Success)
                return cookieResult;

            // A buffer too short for the whole struct yields NotEnoughDataForObject rather than an
            // error.
            if (!receiveBuffer.CanDeserialize(GetNativeType()))
                return ParserResult.NotEnoughDataForObject;

            var anyType = GetNativeType();
            if (anyType == null)
                throw new NullReferenceException("Native type was null");

            if (receiveBuffer.TryToDeserialize(anyType) == false)
            {
                // With ThrowAllExceptions and with any mode other than ReturnResultOnly, a failed
                // deserialize throws; only ReturnResultOnly gets DeserializationError back.
                if (parserExceptionHandling != ParserExceptionHandling.ReturnResultOnly)
                {
                    throw new ParserDeserializationException();
                }
                return ParserResult.DeserializationError;
            }

            // A second, optional CRC over the same struct bytes, kept separately from
            // CalculatedCrc; it does not touch RemainingDataLength.
            if(stateData.CalculateSingleIpCrc)
            {
                UpdateCRC(receiveBuffer, ref stateData.SingleIpCrc, anyType);
            }

            // Adds the struct's Marshal.SizeOf bytes to CalculatedCrc and subtracts that size from
            // RemainingDataLength.
            UpdateDataLengthAndCRC(receiveBuffer, stateData, anyType);
           
            rawObject = receiveBuffer.GetDeserializedObject();

            return ParserResult.Success;
        }

        protected abstract void AcceptRawObject(Object rawObject);

        protected abstract void ReturnPqData(IntermediateData pqIntermediateData);
        protected abstract void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord);

        public static void UpdateDataLengthAndCRC(BinaryQueue receiveBuffer, StateData stateData, Type anyType)
        {
            UpdateDataLengthAndCRC(receiveBuffer, ref stateData.CalculatedCrc, ref stateData.RemainingDataLength, Marshal.SizeOf(anyType));
        }
        public static void UpdateDataLengthAndCRC(BinaryQueue receiveBuffer, StateData stateData, int length)
        {
            UpdateDataLengthAndCRC(receiveBuffer, ref stateData.CalculatedCrc, ref stateData.RemainingDataLength, length);
        }
        public static void UpdateDataLengthAndCRC(BinaryQueue receiveBuffer, ref ushort calculatedCRC, ref uint remainingDataLength, Type anyType)
        {
            UpdateDataLengthAndCRC(receiveBuffer, ref calculatedCRC, ref remainingDataLength, Marshal.SizeOf(anyType));
        }
        /// <summary>
        /// Length is cut to 16 bits, so 65536 becomes 0, and the unsigned subtraction wraps if
        /// length exceeds what remains; with 100 remaining and a length of 40, 60 remains.
        /// </summary>
        public static void UpdateDataLengthAndCRC(BinaryQueue receiveBuffer, ref ushort calculatedCRC, ref uint remainingDataLength, int length)
        {
            ushort length16 = (ushort)length;
            calculatedCRC = Conversion.CRC16Update(calculatedCRC, receiveBuffer.Peek(length16));
            remainingDataLength -= length16;
        }

        /// <summary>
        /// Same CRC update as the length-tracking overloads, but the remaining length is left
        /// unchanged.
        /// </summary>
        public static void UpdateCRC(BinaryQueue receiveBuffer, ref ushort calculatedCRC, Type anyType)
        {
            ushort length16 = (ushort)Marshal.SizeOf(anyType);
            calculatedCRC = Conversion.CRC16Update(calculatedCRC, receiveBuffer.Peek(length16));
        }

        /// <summary>
        /// For bytes already taken out of the buffer; buffer.Length is also cut to 16 bits before
        /// it is subtracted.
        /// </summary>
        public static void UpdateDataLengthAndCRC(byte[] buffer, ref ushort calculatedCRC, ref uint remainingDataLength)
        {
            ushort length16 = (ushort)buffer.Length;
            calculatedCRC = Conversion.CRC16Update(calculatedCRC, buffer);
            remainingDataLength -= length16;
        }

        public static void UpdateCRC(byte[] buffer, ref ushort calculatedCRC)
        {
            calculatedCRC = Conversion.CRC16Update(calculatedCRC, buffer);
        }

        protected abstract Type GetNativeType();
        protected abstract ushort Cookie();
    }

    class CookieHelper
    {
        /// <summary>
        /// Unlike GetRawObject's deserialization step, a missing cookie throws only under
        /// ThrowAllExceptions.
        /// </summary>
        public static ParserResult Check(ushort cookie, BinaryQueue receiveBuffer,
            ParserExceptionHandling parserExceptionHandling)
        {
            if (cookie == ParserConstants.NO_COOKIE)
            {
                return ParserResult.Success;
            }
            else
            {
                // Fewer than two bytes cannot hold a 16-bit cookie, so the result asks for more
                // data instead of reporting a mismatch.
                if (receiveBuffer.Length < 2)
                {
                    return ParserResult.NotEnoughDataForCookie;
                }
                
                if (receiveBuffer.StartsWith(cookie))
                {
                    return ParserResult.Success;
                }
                else
                {
                    // Only ThrowAllExceptions throws here; ReturnResultOnly and every other mode get
                    // CookieNotFound back.
                    if (parserExceptionHandling == ParserExceptionHandling.ThrowAllExceptions)
                    {
                        throw new ParserCookieNotFoundException(cookie);
                    }
                    return ParserResult.CookieNotFound;
                }
            }
        }
    }


}

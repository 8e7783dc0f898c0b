/*
 * Wraps a PQInstrument as a read-only set of properties for a localized property display, every
 * one under the InstrumentDefinition category. Each getter reads straight through to the
 * instrument, so values reflect its current state rather than a snapshot. Dates go through
 * DateConverter, which blanks MinValue and MaxValue, and the function code is shown as hexadecimal
 * or as a not-available text.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class InstrumentProperties : GlobalizedProperties
    {
        /// <summary>
        /// Null when the constructor got anything other than a PQInstrument; IsValidData reports
        /// this, and the getters would throw.
        /// </summary>
        private readonly PQInstrument pqInstDefinition;

        [GlobalizedCategory("InstrumentDefinition")]
        public string InstrumentID
        {
            get { return pqInstDefinition.ID; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string InstrumentName
        {
            get { return pqInstDefinition.Name; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public Family Family
        {
            get { return pqInstDefinition.Family; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string Model
        {
            get { return pqInstDefinition.Model; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string Company
        {
            get { return pqInstDefinition.Company; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string SerialNumber
        {
            get { return pqInstDefinition.SerialNumber; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public ulong HardwareVersionSimple
        {
            get { return pqInstDefinition.HardwareVersionSimple; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public ulong FirmwareVersionSimple
        {
            get { return pqInstDefinition.FirmwareVersionSimple; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string HardwareVersionExtended
        {
            get { return pqInstDefinition.HardwareVersionExtended; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string FirmwareVersionExtended
        {
            get { return pqInstDefinition.FirmwareVersionExtended; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string BuildNumber
        {
            // Named BuildNumber here but reads the instrument's BuildVersionExtended.
            get { return pqInstDefinition.BuildVersionExtended; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string FunctionCode
        {
            get
            {
                // When the code is not flagged as specified, the raw value is not shown and the
                // localized not-available text is returned instead.
                if (pqInstDefinition.FunctionCodeSpecified)
                {
                    // Four-digit uppercase hexadecimal with leading zeros: an integer value of 26
                    // gives "001A", while values above 0xFFFF simply use more digits.
                    return String.Format("{0:X4}", pqInstDefinition.FunctionCode);
                }
                return Localization.NotAvailable;
            }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string UserData
        {
            get { return pqInstDefinition.UserData; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime DateManufactured
        {
            // A MinValue or MaxValue date displays as an empty string via DateConverter's
            // parameterless constructor.
            get { return pqInstDefinition.DateManufactured; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime LastConnected
        {
            get { return pqInstDefinition.LastConnected; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string LastConnectionType
        {
            get { return pqInstDefinition.LastConnectionType; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string InstrumentDescription
        {
            get { return pqInstDefinition.Description; }
        }
        
        public InstrumentProperties(object pqInstProps)
        {
            // Logged before the type check, so construction is logged even when the argument is
            // rejected.
            Log.ConstructorStarted(this);
            
            // Anything that is not a PQInstrument, null included, leaves the field null.
            if (pqInstProps != null && (pqInstProps is PQInstrument))
            {
                pqInstDefinition = pqInstProps as PQInstrument;
            }
        }

        public override bool IsValidData()
        {
            return pqInstDefinition != null;
        }
    }
}

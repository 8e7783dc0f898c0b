using System;
using System.ComponentModel;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// The attribute is placed on the containing class. The nested enums are not decorated with it
    /// themselves.
    /// </summary>
    [TypeConverterAttribute(typeof(EnumTypeConverter))]
    public class En50160ReportParameters
    {
        /// <summary>
        /// Electricity direction.
        /// </summary>
        public enum Direction { 
            /// <summary>
            /// Electricity consumed.
            /// </summary>
            [EnumDisplayName("Consumed")] Consumed, 
            /// <summary>
            /// Electricity generated.
            /// </summary>
            [EnumDisplayName("Generated")] Generated
        }

        /// <summary>
        /// Condition under which the report is evaluated.
        /// </summary>
        public enum Conditions { 
            [EnumDisplayName("Normal")] Normal,
            [EnumDisplayName("Abnormal")] Abnormal
        }

        /// <summary>
        /// Type of connection.
        /// </summary>
        public enum ConnType { 
            /// <summary>
            /// Synchronous generator
            /// </summary>
            [EnumDisplayName("Synchronous")] Synchronous, 
            /// <summary>
            /// Nonsynchronous generator
            /// </summary>
            [EnumDisplayName("Nonsynchronous")] Nonsynchronous
        }

        /// <summary>
        /// Plotting of events with indication on graph with type of event.
        /// </summary>
        public enum EventGraphType { 
            /// <summary>
            /// Events is not plotted with distinction about type
            /// </summary>
            [EnumDisplayName("None")] None,
            /// <summary>
            /// ITIC event types
            /// </summary>
            [EnumDisplayName("Itic")] ITIC,
            /// <summary>
            /// CBEMA event types
            /// </summary>
            [EnumDisplayName("Cbema")] CBEMA 
        }
    }
}

/*
 * Supplies fixed vendor and application name strings through static read-only properties, each
 * getter returning a constant literal, so there is no shared state and no call order to follow.
 */
using System;

namespace Elsalix.PowerView
{
    public class VendorInfo
    {       
        public static String CompanyShort
        {
            get
            {
                return ("Elsalix");
            }
        }
        
        public static String CompanyLong
        {
            get
            {
                return ("Elsalix d.o.o. Slovenia");
            }
        }
            
        public static String CompanyUrl
        {
            get
            {
                return ("https://www.elsalix.example/");
            }
        }
            
        public static String AppNameShort
        {
            get
            {
                return ("PowerView");
            }
        }
            
        public static String AppNameLong
        {
            get
            {
                return ("Elsalix PowerView");
            }
        }

        /// <summary>
        /// Holds the same text as CompanyShort, but as a separate literal, so editing one leaves
        /// the other unchanged.
        /// </summary>
        public static String AssemblyCompanyNamePrefix
        {
            get
            {
                return ("Elsalix");
            }
        }
            
        /// <summary>
        /// Matches AppNameShort only by repeating the literal; the two must be edited separately.
        /// </summary>
        public static String AssemblyAppNamePrefix
        {
            get
            {
                return ("PowerView");
            }
        }
                        
        /// <summary>
        /// Repeats the CompanyLong text as its own literal rather than reading that property.
        /// </summary>
        public static String Copyright
        {
            get
            {
                return ("Elsalix d.o.o. Slovenia");
            }
        }
            
    }
}

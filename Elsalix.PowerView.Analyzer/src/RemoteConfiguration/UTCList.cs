/*
 * Represents a UTC offset as whole minutes and lists the offsets from −12:00 to +13:00 in
 * 15-minute steps for a settings list. Equality and hashing compare only Minutes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elsalix.PowerView.Analyzer.Properties;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class UTCItem
    {
        public int Minutes { get; }

        public UTCItem(int minutes)
        {
            this.Minutes = minutes;
        }

        /// <summary>
        /// Passes the sign and absolute hours and minutes into Resources.UtcTime, e.g. −90 gives
        /// "-", 1 and 30.
        /// </summary>
        public override string ToString()
        {
            string signsign = "+";
            TimeSpan utctime = new TimeSpan(0, 0, this.Minutes, 0);

            if (this.Minutes < 0)
            {
                signsign = "-";
            }

            return String.Format(Resources.UtcTime, signsign, Math.Abs(utctime.Hours), Math.Abs(utctime.Minutes));
        }

        public override bool Equals(object obj)
        {
            UTCItem cast = obj as UTCItem;

            if (cast == null)
            {
                return false;
            }

            if (cast.Minutes != this.Minutes)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (13 * 7) + this.Minutes.GetHashCode();
            }
        }
    }

    public class UTCItemListGenerator : ISettingsListGenerator
    {
        public ICollection GenerateList()
        {
            List<UTCItem> result = new List<UTCItem>();

            // i runs from −48 to 52, giving 101 items from −720 to +780 minutes.
            for (int i = -48; i <= 52; i++)
            {
                result.Add(new UTCItem(i * 15));
            }

            return result;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// One entry of a flag table: the bits From stand for the value To.
    /// </summary>
    public interface IFlagMap<T>
    {
        uint From { get; }
        T To { get; }
    }

    public class FMap<T> : IFlagMap<T>
    {
        public FMap(uint from, T to)
        {
            From = from;
            To = to;
        }

        public uint From { get; }

        public T To { get; }
    }

    public static class Fmap
    {
        public static IFlagMap<T> Get<T>(uint from, T to)
        {
            return new FMap<T>(from, to);
        }
    }

    /// <summary>
    /// Translates instrument bit fields into [Flags] enum values.
    /// </summary>
    public static class FlagsMapper
    {
        public static T Map<T>(long flags, params IFlagMap<T>[] maps)
        {
            return Map(flags, (IEnumerable<IFlagMap<T>>)maps);
        }

        /// <summary>
        /// The OR of every To whose From bits are all set in flags.
        /// </summary>
        public static T Map<T>(long flags, IEnumerable<IFlagMap<T>> maps)
        {
            ulong result = 0;
            foreach (var map in maps.Where(m => m.From != 0 && (flags & m.From) == m.From))
                result |= Convert.ToUInt64(map.To);
            return (T)Enum.ToObject(typeof(T), result);
        }

        /// <summary>
        /// The To of the entry whose From equals key, or default(T) when none does.
        /// </summary>
        public static T MapSingleExact<T>(long key, params IFlagMap<T>[] maps)
        {
            var match = maps.FirstOrDefault(m => m.From == key);
            return match == null ? default(T) : match.To;
        }
    }

    public static class FlagsToMessageMapper
    {
        /// <summary>
        /// The messages of every entry whose bits are all set, one per line.
        /// </summary>
        public static string Map(long errorCode, params IFlagMap<string>[] maps)
        {
            return string.Join(Environment.NewLine, maps.Where(m => m.From != 0 && (errorCode & m.From) == m.From).Select(m => m.To));
        }
    }
}

/*
 * Checks how the value objects are written to and read from XML. Fields marked with
 * SerializeImmutableAs are written as elements, or as attributes when they also carry
 * SerializeAsAttribute. Write goes through the cached serializer and Read goes through XmlHelper,
 * so one test can round-trip an object through both. Missing fields are read by these rules: an
 * optional field takes its declared default, a field of a WeakXmlImmutableObject keeps its
 * initialiser, and any other missing field fails.
 */
using System;
using System.IO;
using System.Xml;
using Elsalix.PowerView.Common;
using Xunit;

namespace PowerView.Tests.Common
{
    /// <summary>
    /// The XML form of the PQ value objects: attribute and element fields, optional fields and
    /// the strict and weak reading of missing ones.
    /// </summary>
    public class ImmutableObjectTests
    {
        public enum Kind { None, Voltage, Current }

        public class Part : WeakXmlImmutableObject
        {
            [SerializeImmutableAs("Limit")] private readonly double _limit;
            /// <summary>
            /// The initialiser 7 is what a weak Part keeps when its Index element is absent.
            /// </summary>
            [SerializeImmutableAs("Index")] private readonly int _index = 7;
            public Part() { }
            public Part(double limit, int index) { _limit = limit; _index = index; }
            public double Limit => _limit;
            public int Index => _index;
        }

        public class Info : ImmutableObject
        {
            /// <summary>
            /// This field is written as an attribute, giving Kind="Current" in the output.
            /// </summary>
            [SerializeImmutableAs("Kind")] [SerializeAsAttribute] private readonly Kind _kind;
            [SerializeImmutableAs("Number")] private readonly int _number;
            /// <summary>
            /// The initialiser is true but the declared default is "false"; a file without Snapshot
            /// reads as false.
            /// </summary>
            [SerializeImmutableAs("Snapshot")] [OptionalFieldByDefaultValue("false")] private readonly bool _snapshot = true;
            /// <summary>
            /// With the default "", a missing Part reads as null.
            /// </summary>
            [SerializeImmutableAs("Part")] [OptionalFieldByDefaultValue("")] private readonly Part _part;
            public Info() { }
            public Info(Kind kind, int number, bool snapshot, Part part) { _kind = kind; _number = number; _snapshot = snapshot; _part = part; }
            public Kind Kind => _kind;
            public int Number => _number;
            public bool Snapshot => _snapshot;
            public Part Part => _part;
        }

        private static string Write(Info info)
        {
            using (var writer = new StringWriter())
            {
                XmlSerializerCache<Info>.GetInstance().Serialize(writer, info);
                return writer.ToString();
            }
        }

        private static Info Read(string xml) => XmlHelper<Info>.DeserializeString(xml);

        [Fact]
        public void FieldsRoundTripAsAttributesAndElements()
        {
            // 0.1 + 0.2 is not exactly 0.3 as a double, so the exact equality later shows that the
            // value round-trips without loss.
            var xml = Write(new Info(Kind.Current, 3, true, new Part(0.1 + 0.2, 4)));
            Assert.Contains("Kind=\"Current\"", xml);

            var read = Read(xml);
            Assert.Equal(Kind.Current, read.Kind);
            Assert.Equal(3, read.Number);
            Assert.True(read.Snapshot);
            Assert.Equal(0.1 + 0.2, read.Part.Limit);
            Assert.Equal(4, read.Part.Index);
            // The test expects two Infos that differ only in Snapshot to give the same hash code.
            Assert.Equal(new Info(Kind.Current, 9, false, null).GetHashCode(), new Info(Kind.Current, 9, true, null).GetHashCode());
        }

        [Fact]
        public void MissingFieldsTakeTheirDefaultOrFailUnlessWeak()
        {
            // Snapshot is absent, and Part has no Index element.
            var read = Read("<Info Kind=\"Voltage\"><Number>5</Number><Part><Limit>2.5</Limit></Part></Info>");
            Assert.False(read.Snapshot);
            Assert.Equal(2.5, read.Part.Limit);
            Assert.Equal(7, read.Part.Index);

            Assert.Null(Read("<Info Kind=\"Voltage\"><Number>5</Number></Info>").Part);
            // Number is missing, is not optional, and Info is not weak, so reading throws.
            Assert.Throws<InvalidOperationException>(() => Read("<Info Kind=\"Voltage\" />"));
        }
    }
}

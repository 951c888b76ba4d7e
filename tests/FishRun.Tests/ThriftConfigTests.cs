/*
 * Checks that config structs survive Thrift binary-protocol serialization through an in-memory
 * buffer, both as a keyed table and when read back as a different config type.
 */
using System.Collections.Generic;
using Config;
using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

namespace FishRun.Tests
{
    public class ThriftConfigTests
    {
        /// <summary>
        /// Builds a step whose NextId is id + 1, so Step(2, ...) yields NextId {3}, with Params
        /// fixed at {3, 4}.
        /// </summary>
        static NewBieConfig Step(int id, string target)
        {
            return new NewBieConfig { Id = id, Target = target, Condition = "ShowEnd", Content = "", Params = new List<int> { 3, 4 }, NextId = new List<int> { id + 1 } };
        }

        [Fact]
        public void ConfigTableRoundTripsThroughTheBinaryProtocol()
        {
            var table = new NewBieConfigTable { Table = new Dictionary<int, NewBieConfig> { { 1, Step(1, "Target") }, { 2, Step(2, "Joystick") } } };
            var buffer = new TMemoryBuffer();
            table.Write(new TBinaryProtocol(buffer));

            var read = new NewBieConfigTable();
            // Reads from a fresh buffer over the written bytes rather than from the write buffer.
            read.Read(new TBinaryProtocol(new TMemoryBuffer(buffer.GetBuffer())));

            Assert.Equal(2, read.Table.Count);
            Assert.Equal("Joystick", read.Table[2].Target);
            Assert.Equal(new List<int> { 3, 4 }, read.Table[2].Params);
            Assert.Equal(new List<int> { 3 }, read.Table[2].NextId);
        }

        [Fact]
        public void FieldsAReaderDoesNotKnowAreSkipped()
        {
            var buffer = new TMemoryBuffer();
            var writer = new TBinaryProtocol(buffer);
            Step(7, "first").Write(writer);
            Step(8, "second").Write(writer);

            // Both structs share one reader, so the first Read must end exactly after struct 7 for
            // the second to begin at struct 8; the test expects Word to come from what
            // NewBieConfig wrote as Target.
            var reader = new TBinaryProtocol(new TMemoryBuffer(buffer.GetBuffer()));
            var one = new ShieldWordConfig();
            one.Read(reader);
            var two = new ShieldWordConfig();
            two.Read(reader);

            Assert.Equal(7, one.Id);
            Assert.Equal("first", one.Word);
            Assert.Equal(8, two.Id);
            Assert.Equal("second", two.Word);
        }
    }
}

/*
 * Exercises the Taldaza.Json parser, writer and JsonManager. Text is parsed into a JsonNode tree
 * and written back in compact form. Typed objects are serialized to nodes or strings and
 * deserialized into typed instances. Malformed text must raise InvalidFormatException. The two
 * small classes give the serializer nested objects, lists, nulls and mixed number types to walk.
 */
using System.Collections.Generic;
using System.Linq;
using Taldaza.Json;
using Xunit;

namespace DominoRun.Tests
{
    public class JsonBlock
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class JsonLevel
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public float AimTime { get; set; }
        public bool IsUnlocked { get; set; }
        public string Author { get; set; }
        public List<string> Tags { get; set; }
        public List<JsonBlock> Blocks { get; set; }
    }

    public class CoreJsonTests
    {
        [Fact]
        public void JsonParsesWritesSerializesAndDeserializes()
        {
            JsonNode node = new JsonParser().Parse(" { \"a\" : [1, -2.5e1, true, null, \"q\\\"\\u00e9/\"], \"b\": {} } ");
            Assert.Equal("{\"a\":[1,-25,true,null,\"q\\\"é\\/\"],\"b\":{}}", new JsonWriter().Write(node));

            var level = new JsonLevel { ID = 7, Name = "Ö", AimTime = 1.5f, IsUnlocked = true,
                Tags = new List<string> { "t1", "t2" }, Blocks = new List<JsonBlock> { new JsonBlock { X = 1, Y = 2 } } };
            var jo = new JsonObject();
            jo.Add("sessionString", "s");
            jo.Add("userID", 0L);
            jo.Add("level", JsonManager.Serialize(level));
            // Properties appear in declaration order and the unset Author is written as null. The
            // JsonObject keeps its keys in the order they were added.
            Assert.Equal("{\"sessionString\":\"s\",\"userID\":0,\"level\":{\"ID\":7,\"Name\":\"Ö\",\"AimTime\":1.5,\"IsUnlocked\":true," +
                "\"Author\":null,\"Tags\":[\"t1\",\"t2\"],\"Blocks\":[{\"X\":1,\"Y\":2}]}}", JsonManager.SerializeToString(jo));

            var back = JsonManager.Deserialize<JsonLevel>(JsonManager.SerializeToString(level));
            // Boxed values are compared with Equals, so ID must come back as a long and AimTime as
            // a float, not just as equal numbers.
            Assert.Equal(new object[] { 7L, "Ö", 1.5f, true, null }, new object[] { back.ID, back.Name, back.AimTime, back.IsUnlocked, back.Author });
            Assert.Equal(level.Tags, back.Tags);
            Assert.Equal(2, back.Blocks.Single().Y);

            var blocks = (List<JsonBlock>)JsonManager.Deserialize(typeof(List<JsonBlock>), "[{\"X\":3,\"Y\":4}]");
            Assert.Equal(3, blocks.Single().X);

            var tags = new List<string> { "t1", null };
            // A null element inside a list survives the round trip.
            Assert.Equal(tags, JsonManager.Deserialize<List<string>>(JsonManager.SerializeToString(tags)));
            Assert.Equal("[{\"Codes\":[1,2]}]", JsonManager.SerializeToString(new[] { new { Codes = new[] { 1, 2 } } }));
        }

        [Fact]
        public void MalformedJsonRaisesInvalidFormatException()
        {
            // The three inputs are a missing colon, an unterminated string and an unclosed object.
            Assert.Throws<InvalidFormatException>(() => new JsonParser().Parse("{\"a\" 1}"));
            Assert.Throws<InvalidFormatException>(() => new JsonParser().Parse("[\"open"));
            Assert.Throws<InvalidFormatException>(() => new JsonParser().Parse("{\"a\":1"));
        }
    }
}

/*
 * Exercises the SimpleJSON reader and its JSONData leaves. One test parses an object holding an
 * escaped string and a mixed array, then reads typed values back. The other builds one leaf per
 * value type and checks its text and the first byte it serializes.
 */
using System.IO;
using SimpleJSON;
using Xunit;

public class JsonTests
{
    // JSON.Parse reads text into nodes whose leaves are JSONData.
    [Fact]
    public void ParseReadsObjectsArraysAndLeaves()
    {
        JSONNode root = JSON.Parse("{\"name\": \"Rex\\n\\\"T\\\"\", \"laps\": [3, 2.5, true, null]}");

        Assert.IsType<JSONData>(root["name"]);
        Assert.Equal("Rex\n\"T\"", root["name"].Value);
        // ToString quotes the value and escapes the newline and the quotes again, so the output
        // matches the JSON source form.
        Assert.Equal("\"Rex\\n\\\"T\\\"\"", root["name"].ToString());
        Assert.Equal(3, root["laps"][0].AsInt);
        Assert.Equal(2.5f, root["laps"][1].AsFloat);
        Assert.True(root["laps"][2].AsBool);
    }

    // JSONData keeps typed values as text and serializes each under the tag that reproduces it.
    [Theory]
    [InlineData(12, JSONBinaryTag.IntValue)]
    [InlineData(1.5f, JSONBinaryTag.FloatValue)]
    [InlineData("dino", JSONBinaryTag.Value)]
    [InlineData(false, JSONBinaryTag.BoolValue)]
    public void SerializeWritesTheMatchingTag(object value, JSONBinaryTag tag)
    {
        // InlineData boxes each value, so the switch picks the JSONData constructor from the
        // runtime type.
        JSONData data = value switch
        {
            int i => new JSONData(i),
            float f => new JSONData(f),
            bool b => new JSONData(b),
            _ => new JSONData((string)value),
        };
        MemoryStream stream = new MemoryStream();
        data.Serialize(new BinaryWriter(stream));

        // Lowercasing lets bool false, which prints as False, compare with the stored text
        // "false".
        Assert.Equal(value.ToString().ToLowerInvariant(), data.Value);
        // The tag is the first byte written.
        Assert.Equal((byte)tag, stream.ToArray()[0]);
    }
}

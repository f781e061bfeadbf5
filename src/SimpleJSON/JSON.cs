/*
 * JSONData holds a JSON scalar as its text. The typed constructors store the value through the
 * inherited typed setters. Serialize writes the narrowest binary form that gives back the same
 * text. JSON.Parse simply forwards to JSONNode.Parse.
 */
using System.IO;
namespace SimpleJSON
{
  public class JSONData : JSONNode
  {
    private string m_Data;

    public JSONData(string aData)
    {
      m_Data = aData;
    }

    public JSONData(float aData)
    {
      AsFloat = aData;
    }

    public JSONData(double aData)
    {
      AsDouble = aData;
    }

    public JSONData(bool aData)
    {
      AsBool = aData;
    }

    public JSONData(int aData)
    {
      AsInt = aData;
    }

    public override string Value
    {
      get
      {
        return m_Data;
      }
      set
      {
        m_Data = value;
      }
    }

    /// <summary>
    /// Both overloads ignore the prefix and always quote the escaped text, so numbers and booleans
    /// are written as JSON strings too.
    /// </summary>
    public override string ToString()
    {
      return "\"" + Escape(m_Data) + "\"";
    }

    public override string ToString(string aPrefix)
    {
      return "\"" + Escape(m_Data) + "\"";
    }

    public override void Serialize(System.IO.BinaryWriter aWriter)
    {
      // For each type in turn, the typed value is written into a scratch node and its text is
      // compared with m_Data. The first exact match decides the tag, and any text that differs
      // falls through to the next type.
      JSONData tmp = new JSONData("");

      tmp.AsInt = AsInt;
      if (tmp.m_Data == m_Data)
      {
        aWriter.Write((byte)JSONBinaryTag.IntValue);
        aWriter.Write(AsInt);
        return;
      }
      tmp.AsFloat = AsFloat;
      if (tmp.m_Data == m_Data)
      {
        aWriter.Write((byte)JSONBinaryTag.FloatValue);
        aWriter.Write(AsFloat);
        return;
      }
      tmp.AsDouble = AsDouble;
      if (tmp.m_Data == m_Data)
      {
        aWriter.Write((byte)JSONBinaryTag.DoubleValue);
        aWriter.Write(AsDouble);
        return;
      }

      tmp.AsBool = AsBool;
      if (tmp.m_Data == m_Data)
      {
        aWriter.Write((byte)JSONBinaryTag.BoolValue);
        aWriter.Write(AsBool);
        return;
      }
      // No typed form gave back the same text, so the raw string is written.
      aWriter.Write((byte)JSONBinaryTag.Value);
      aWriter.Write(m_Data);

    }
  } // End of JSONData

  public static class JSON
  {
    public static JSONNode Parse(string aJSON)
    {
      return JSONNode.Parse(aJSON);
    }
  }
}

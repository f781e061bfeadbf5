// Stand-in for the JSON library's base node (SimpleJSON's JSONNode and JSONBinaryTag), on which
// src/SimpleJSON/JSON.cs builds its JSONData leaves: the members that JSONData and JSON call, and
// the object and array nodes that Parse builds. It compiles into the same assembly as src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
    public enum JSONBinaryTag { Array = 1, Class, Value, IntValue, DoubleValue, BoolValue, FloatValue }

    public abstract class JSONNode
    {
        public virtual string Value { get { return ""; } set { } }
        public virtual JSONNode this[int aIndex] { get { return null; } }
        public virtual JSONNode this[string aKey] { get { return null; } }
        public virtual string ToString(string aPrefix) { return ToString(); }
        public virtual void Serialize(BinaryWriter aWriter) { }

        public virtual int AsInt
        {
            get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get { return bool.TryParse(Value, out bool v) && v; }
            set { Value = value ? "true" : "false"; }
        }

        public static string Escape(string aText)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\': result.Append("\\\\"); break;
                    case '"': result.Append("\\\""); break;
                    case '\n': result.Append("\\n"); break;
                    case '\r': result.Append("\\r"); break;
                    case '\t': result.Append("\\t"); break;
                    case '\b': result.Append("\\b"); break;
                    case '\f': result.Append("\\f"); break;
                    default: result.Append(c); break;
                }
            }
            return result.ToString();
        }

        /// <summary>Reads JSON text: objects, arrays, strings with escapes, numbers, true, false
        /// and null, each leaf a JSONData holding its text.</summary>
        public static JSONNode Parse(string aJSON)
        {
            int i = 0;
            JSONNode node = ParseValue(aJSON, ref i);
            SkipSpace(aJSON, ref i);
            if (i < aJSON.Length)
                throw new FormatException("JSON: unexpected '" + aJSON[i] + "' at " + i);
            return node;
        }

        static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }

        static void Expect(string s, ref int i, char c)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length || s[i] != c)
                throw new FormatException("JSON: '" + c + "' expected at " + i);
            i++;
        }

        static JSONNode ParseValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length)
                throw new FormatException("JSON: value expected at " + i);
            if (s[i] == '{')
            {
                JSONClass obj = new JSONClass();
                i++;
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == '}')
                {
                    i++;
                    return obj;
                }
                do
                {
                    SkipSpace(s, ref i);
                    string key = ParseString(s, ref i);
                    Expect(s, ref i, ':');
                    obj.items[key] = ParseValue(s, ref i);
                    SkipSpace(s, ref i);
                } while (i < s.Length && s[i] == ',' && i++ >= 0);
                Expect(s, ref i, '}');
                return obj;
            }
            if (s[i] == '[')
            {
                JSONArray array = new JSONArray();
                i++;
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == ']')
                {
                    i++;
                    return array;
                }
                do
                {
                    array.items.Add(ParseValue(s, ref i));
                    SkipSpace(s, ref i);
                } while (i < s.Length && s[i] == ',' && i++ >= 0);
                Expect(s, ref i, ']');
                return array;
            }
            if (s[i] == '"')
                return new JSONData(ParseString(s, ref i));
            int start = i;
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || "+-.".IndexOf(s[i]) >= 0))
                i++;
            string word = s.Substring(start, i - start);
            if (word != "true" && word != "false" && word != "null"
                && !double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                throw new FormatException("JSON: value expected at " + start);
            return new JSONData(word);
        }

        static string ParseString(string s, ref int i)
        {
            Expect(s, ref i, '"');
            StringBuilder result = new StringBuilder();
            while (i < s.Length && s[i] != '"')
            {
                char c = s[i++];
                if (c == '\\' && i < s.Length)
                {
                    c = s[i++];
                    switch (c)
                    {
                        case 'n': c = '\n'; break;
                        case 'r': c = '\r'; break;
                        case 't': c = '\t'; break;
                        case 'b': c = '\b'; break;
                        case 'f': c = '\f'; break;
                        case 'u':
                            c = (char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber);
                            i += 4;
                            break;
                    }
                }
                result.Append(c);
            }
            Expect(s, ref i, '"');
            return result.ToString();
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : null; } }
    }

    public class JSONClass : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey] { get { return items.TryGetValue(aKey, out JSONNode node) ? node : null; } }
    }
}

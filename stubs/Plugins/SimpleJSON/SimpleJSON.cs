// Stand-in for SimpleJSON: a JSON tree (JSONNode, JSONArray, JSONClass, JSONData) with a parser and a writer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
	}

	/// <summary>A node; a missing key and a JSON null both compare equal to null.</summary>
	public class JSONNode : IEnumerable
	{
		public string Name;
		public virtual JSONNode this[int aIndex] { get { return new JSONMissing(); } }
		public virtual JSONNode this[string aKey] { get { return new JSONMissing(); } }
		public virtual string Value { get { return ""; } }
		public virtual int Count { get { return 0; } }
		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
		public IEnumerable<JSONNode> Children { get { return Childs; } }
		public virtual Dictionary<string, JSONNode> ChildrenDict { get { return null; } }
		public virtual void Add(string aKey, JSONNode aItem) { }
		public void Add(JSONNode aItem) { Add(null, aItem); }
		public IEnumerator GetEnumerator() { return Childs.GetEnumerator(); }

		public int AsInt
		{
			get
			{
				int i; double d;
				// Text that is not an integer, such as 2.7, goes on to double.TryParse here and
				// gives 2, whereas SimpleJSON's AsInt gives 0 for it.
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}
		public double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0; } }
		/// <summary>
		/// Text other than true or false counts as true here only when it parses to a nonzero
		/// number, so "0" and "abc" both give false; SimpleJSON's AsBool gives true for any
		/// non-empty text.
		/// </summary>
		public bool AsBool { get { bool b; return bool.TryParse(Value, out b) ? b : AsDouble != 0.0; } }
		public JSONArray AsArray { get { return this as JSONArray; } }

		protected virtual bool IsNull { get { return false; } }
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			bool aNull = ReferenceEquals(a, null) || a.IsNull;
			JSONNode nb = b as JSONNode;
			bool bNull = ReferenceEquals(b, null) || (!ReferenceEquals(nb, null) && nb.IsNull);
			return aNull && bNull;
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
		internal virtual void Write(StringBuilder sb) { }

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		/// <summary>Null for empty text; throws FormatException on malformed JSON.</summary>
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null || aJSON.Trim().Length == 0) return null;
			int i = 0;
			JSONNode n = ParseValue(aJSON, ref i);
			SkipWs(aJSON, ref i);
			if (i != aJSON.Length) throw Fail(aJSON, i);
			return n;
		}

		static Exception Fail(string s, int i) { return new FormatException("JSON Parse: unexpected input at " + i); }
		static void SkipWs(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

		static JSONNode ParseValue(string s, ref int i)
		{
			SkipWs(s, ref i);
			if (i >= s.Length) throw Fail(s, i);
			char c = s[i];
			if (c == '{')
			{
				var o = new JSONClass();
				i++; SkipWs(s, ref i);
				if (i < s.Length && s[i] == '}') { i++; return o; }
				while (true)
				{
					SkipWs(s, ref i);
					if (i >= s.Length || s[i] != '"') throw Fail(s, i);
					string key = ParseString(s, ref i);
					SkipWs(s, ref i);
					if (i >= s.Length || s[i] != ':') throw Fail(s, i);
					i++;
					o.Add(key, ParseValue(s, ref i));
					SkipWs(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == '}') { i++; return o; }
					throw Fail(s, i);
				}
			}
			if (c == '[')
			{
				var a = new JSONArray();
				i++; SkipWs(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return a; }
				while (true)
				{
					a.Add(ParseValue(s, ref i));
					SkipWs(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					if (i < s.Length && s[i] == ']') { i++; return a; }
					throw Fail(s, i);
				}
			}
			if (c == '"') return new JSONData(ParseString(s, ref i));
			int start = i;
			while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.')) i++;
			string tok = s.Substring(start, i - start);
			double d;
			if (tok == "true" || tok == "false") return new JSONData(tok == "true");
			if (tok == "null") return new JSONData(JSONData.Kind.Null, "null");
			if (tok.Length > 0 && double.TryParse(tok, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new JSONData(JSONData.Kind.Number, tok);
			// A bare token that is not true, false, null or a number throws here, whereas
			// SimpleJSON's parser keeps any unquoted token as a string value.
			throw Fail(s, start);
		}

		static string ParseString(string s, ref int i)
		{
			var sb = new StringBuilder();
			i++;
			while (true)
			{
				if (i >= s.Length) throw Fail(s, i);
				char c = s[i++];
				if (c == '"') return sb.ToString();
				if (c != '\\') { sb.Append(c); continue; }
				if (i >= s.Length) throw Fail(s, i);
				char e = s[i++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (i + 4 > s.Length) throw Fail(s, i);
						sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
						i += 4;
						break;
					default: sb.Append(e); break;
				}
			}
		}
	}

	/// <summary>What an absent key yields: equal to null, empty value, no children.</summary>
	internal class JSONMissing : JSONNode
	{
		protected override bool IsNull { get { return true; } }
	}

	/// <summary>A list. AddBracket writes it between curly brackets (for keyed items that write
	/// themselves without brackets); UniqueItem makes Add with a key already held replace that item.</summary>
	public class JSONArray : JSONNode
	{
		private List<JSONNode> m_List = new List<JSONNode>();
		private List<string> m_Keys = new List<string>();
		public bool AddBracket;
		public bool UniqueItem;

		public override JSONNode this[int aIndex] { get { return aIndex < 0 || aIndex >= m_List.Count ? new JSONMissing() : m_List[aIndex]; } }
		public override JSONNode this[string aKey] { get { int k = aKey == null ? -1 : m_Keys.IndexOf(aKey); return k < 0 ? new JSONMissing() : m_List[k]; } }
		public override int Count { get { return m_List.Count; } }
		public override IEnumerable<JSONNode> Childs { get { foreach (var n in m_List) yield return n; } }

		public override void Add(string aKey, JSONNode aItem)
		{
			int k = UniqueItem && aKey != null ? m_Keys.IndexOf(aKey) : -1;
			if (k >= 0) { m_List[k] = aItem; return; }
			m_List.Add(aItem);
			m_Keys.Add(aKey);
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append(AddBracket ? '{' : '[');
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0) sb.Append(',');
				if (ReferenceEquals(m_List[i], null)) sb.Append("null");
				else m_List[i].Write(sb);
			}
			sb.Append(AddBracket ? '}' : ']');
		}
	}

	/// <summary>An object, keys in insertion order. RemoveBracket writes the members without the curly brackets.</summary>
	public class JSONClass : JSONNode
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		private List<string> m_Order = new List<string>();
		public bool RemoveBracket;

		public override JSONNode this[string aKey] { get { JSONNode n; return aKey != null && m_Dict.TryGetValue(aKey, out n) ? n : new JSONMissing(); } }
		public override JSONNode this[int aIndex] { get { return aIndex < 0 || aIndex >= m_Order.Count ? new JSONMissing() : m_Dict[m_Order[aIndex]]; } }
		public override int Count { get { return m_Order.Count; } }
		public override IEnumerable<JSONNode> Childs { get { foreach (var k in m_Order) yield return m_Dict[k]; } }
		public override Dictionary<string, JSONNode> ChildrenDict { get { return m_Dict; } }

		public override void Add(string aKey, JSONNode aItem)
		{
			if (aKey == null) aKey = Guid.NewGuid().ToString();
			if (!m_Dict.ContainsKey(aKey)) m_Order.Add(aKey);
			m_Dict[aKey] = aItem;
		}

		internal override void Write(StringBuilder sb)
		{
			if (!RemoveBracket) sb.Append('{');
			for (int i = 0; i < m_Order.Count; i++)
			{
				if (i > 0) sb.Append(',');
				WriteString(sb, m_Order[i]);
				sb.Append(':');
				JSONNode n = m_Dict[m_Order[i]];
				if (ReferenceEquals(n, null)) sb.Append("null");
				else n.Write(sb);
			}
			if (!RemoveBracket) sb.Append('}');
		}
	}

	/// <summary>A string, number, boolean or null value, written back in the same kind.</summary>
	public class JSONData : JSONNode
	{
		internal enum Kind { String, Number, Bool, Null }
		private readonly Kind m_Kind;
		private readonly string m_Data;

		internal JSONData(Kind aKind, string aData) { m_Kind = aKind; m_Data = aData; }
		public JSONData(string aData) : this(Kind.String, aData ?? "") { }
		public JSONData(int aData) : this(Kind.Number, aData.ToString(CultureInfo.InvariantCulture)) { }
		public JSONData(long aData) : this(Kind.Number, aData.ToString(CultureInfo.InvariantCulture)) { }
		public JSONData(float aData) : this(Kind.Number, aData.ToString("R", CultureInfo.InvariantCulture)) { }
		public JSONData(double aData) : this(Kind.Number, aData.ToString("R", CultureInfo.InvariantCulture)) { }
		public JSONData(bool aData) : this(Kind.Bool, aData ? "true" : "false") { }

		public override string Value { get { return m_Data; } }
		protected override bool IsNull { get { return m_Kind == Kind.Null; } }

		internal override void Write(StringBuilder sb)
		{
			// Numbers, booleans and null are written bare here, whereas SimpleJSON's JSONData
			// writes every value as a quoted string.
			if (m_Kind == Kind.String) WriteString(sb, m_Data);
			else sb.Append(m_Data);
		}
	}
}

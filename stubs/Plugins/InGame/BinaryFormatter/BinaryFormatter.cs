// Stand-in for the .NET runtime's BinaryFormatter (its implementation was removed in .NET 9): the graph of [Serializable]
// objects, each object's type (assembly and name, resolved through the Binder on reading) and fields in turn. Compiled into
// the game assembly, so that it is the BinaryFormatter the game's code names.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Runtime.Serialization.Formatters.Binary
{
	public sealed class BinaryFormatter : IFormatter
	{
		public SerializationBinder Binder { get; set; }
		public StreamingContext Context { get; set; }
		public ISurrogateSelector SurrogateSelector { get; set; }

		public void Serialize(Stream serializationStream, object graph)
		{
			BinaryWriter w = new BinaryWriter(serializationStream);
			Write(w, graph);
			w.Flush();
		}

		public object Deserialize(Stream serializationStream)
		{
			return Read(new BinaryReader(serializationStream));
		}

		/// <summary>The fields a type serializes: its instance fields and its bases', but those marked [NonSerialized].</summary>
		static FieldInfo[] Fields(Type t)
		{
			return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => !f.IsNotSerialized).OrderBy(f => f.DeclaringType.FullName).ThenBy(f => f.Name).ToArray();
		}

		static bool IsValue(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
		}

		void Write(BinaryWriter w, object o)
		{
			w.Write(o != null);
			if (o == null) return;
			Type t = o.GetType();
			w.Write(t.Assembly.FullName);
			w.Write(t.FullName);
			if (IsValue(t))
			{
				w.Write(t.IsEnum ? Convert.ToInt64(o).ToString(CultureInfo.InvariantCulture) : Convert.ToString(o, CultureInfo.InvariantCulture));
				return;
			}
			if (!t.IsSerializable) throw new SerializationException("Type '" + t.FullName + "' in Assembly '" + t.Assembly.FullName + "' is not marked as serializable.");
			IList list = o as IList;
			if (list != null)
			{
				w.Write(list.Count);
				foreach (object item in list) Write(w, item);
				return;
			}
			foreach (FieldInfo f in Fields(t)) Write(w, f.GetValue(o));
		}

		object Read(BinaryReader r)
		{
			if (!r.ReadBoolean()) return null;
			string assembly = r.ReadString(), name = r.ReadString();
			Type t = Binder != null ? Binder.BindToType(assembly, name) : Type.GetType(name + ", " + assembly);
			if (t == null) throw new SerializationException("Unable to find type " + name + ".");
			if (IsValue(t))
			{
				string v = r.ReadString();
				return t.IsEnum ? Enum.ToObject(t, long.Parse(v, CultureInfo.InvariantCulture)) : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
			}
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), r.ReadInt32());
				for (int i = 0; i < a.Length; i++) a.SetValue(Read(r), i);
				return a;
			}
			object o = typeof(IList).IsAssignableFrom(t) ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
			IList list = o as IList;
			if (list != null)
			{
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++) list.Add(Read(r));
				return o;
			}
			foreach (FieldInfo f in Fields(t)) f.SetValue(o, Read(r));
			return o;
		}
	}
}

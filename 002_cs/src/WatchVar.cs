/*
 * Named debug values that register themselves with DebugConsole when constructed and show their
 * value through ToString. WatchVar<T> adds a typed view over the shared object field.
 */
using UnityEngine;

	public abstract class WatchVarBase
	{
        public string Name { get; private set; }

        protected object m_value;

        public object ObjValue { get { return this.m_value; } }

        /// <summary>
        /// This chains to the name-only constructor, so registration happens before m_value is set.
        /// </summary>
        protected WatchVarBase(string name, object val)
			: this(name)
		{
            m_value = val;
		}

		protected WatchVarBase(string name)
		{
			this.Name = name;
			Register();
		}

		public void Register()
		{
			DebugConsole.RegisterWatchVar(this);
		}

		public void UnRegister()
		{
			DebugConsole.UnRegisterWatchVar(this.Name);
		}

		public override string ToString()
		{
            if (m_value == null)
				return "<null>";
            return this.m_value.ToString();
		}
	}

	public class WatchVar<T> : WatchVarBase
	{
		public WatchVar(string name)
			: base(name)
		{
		}

        public WatchVar(string name, T val) : base(name, val) { }

		public T Value 
		{
			// The cast unboxes the stored object, so it throws when nothing was stored and T is a
			// value type.
			get { return (T)m_value; }
			set { m_value = value; }
		}
	}

/*
 * Pools MemoryStream objects for reuse: Push stores one and Pop returns the last one stored, or a
 * new one when the pool is empty, with no locking.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SilentOrbit.ProtocolBuffers
{
	public class ThreadUnsafeStack : IDisposable, MemoryStreamStack
	{
		Stack<MemoryStream> stack = new Stack<MemoryStream>();

		public ThreadUnsafeStack()
		{

		}

		#region MemoryStreamStack implementation
		public MemoryStream Pop()
		{
			if (stack.Count == 0) {
				return new MemoryStream();
			}

			return stack.Pop();
		}

		public void Push(MemoryStream stream)
		{
			stack.Push(stream);
		}
		#endregion

		public void Dispose()
		{
			stack.Clear();
		}
	}
}

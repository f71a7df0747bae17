/*
 * Hands out a fresh MemoryStream on every Pop and discards whatever is pushed back, so no stream
 * is ever reused.
 */
using System;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
	public class AllocationStack : IDisposable, MemoryStreamStack
	{
		public AllocationStack()
		{

		}

		#region MemoryStreamStack implementation

		public MemoryStream Pop()
		{
			return new MemoryStream();
		}

		public void Push(MemoryStream stream)
		{
			//Do nothing
		}

		#endregion

		public void Dispose()
		{
		}
	}
}

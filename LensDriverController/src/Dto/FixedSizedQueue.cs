/*
 * Wraps a concurrent queue so it holds at most Size items, discarding the oldest ones after each
 * enqueue.
 */
using System;
using System.Collections.Concurrent;

namespace LensDriverController.Dto
{
	class FixedSizedQueue<T>
	{
		public int Size { get; private set; }
		public int Count { get { return this.queue.Count; } }
		private readonly ConcurrentQueue<T> queue = new ConcurrentQueue<T>();

		public FixedSizedQueue( int size )
		{
			this.Size = size;
		}

		public void Enqueue( T obj )
		{
			this.queue.Enqueue( obj );
			lock (this)
			{
				// Trims from the head, so with Size 3 a fourth Enqueue drops the first item.
				while (this.queue.Count > this.Size)
				{
					T result;
					this.queue.TryDequeue( out result );
				}
			}
		}

		public T Dequeue()
		{
			T result;
			lock (this)
			{
				if (this.queue.Count > 0)
				{
					this.queue.TryDequeue( out result );
				}
				else
				{
					throw new InvalidOperationException();
				}
			}
			return result;
		}
	}
}

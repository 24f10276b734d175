using System;
using System.Collections.Generic;

namespace Promises
{
	/// <summary>
	/// A result that comes later; a callback added after it settled runs at once, and each
	/// callback runs at most once.
	/// </summary>
	public class Promise<T>
	{
		private enum State { Pending, Resolved, Rejected }

		private State state = State.Pending;
		private T value;
		private List<Action<T>> doneCallbacks = new List<Action<T>>();
		private List<Action> failCallbacks = new List<Action>();

		public Promise<T> Done(Action<T> callback)
		{
			if (state == State.Resolved)
			{
				callback(value);
			}
			else if (state == State.Pending)
			{
				doneCallbacks.Add(callback);
			}
			return this;
		}

		public Promise<T> Fail(Action callback)
		{
			if (state == State.Rejected)
			{
				callback();
			}
			else if (state == State.Pending)
			{
				failCallbacks.Add(callback);
			}
			return this;
		}

		/// <summary>
		/// Only the first call counts.
		/// </summary>
		internal void Settle(bool resolved, T result)
		{
			if (state != State.Pending)
			{
				return;
			}

			state = resolved ? State.Resolved : State.Rejected;
			value = result;

			List<Action<T>> done = doneCallbacks;
			List<Action> fail = failCallbacks;
			doneCallbacks = null;
			failCallbacks = null;

			if (resolved)
			{
				foreach (Action<T> callback in done)
				{
					callback(value);
				}
			}
			else
			{
				foreach (Action callback in fail)
				{
					callback();
				}
			}
		}
	}
}

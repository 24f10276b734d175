namespace Promises
{
	/// <summary>
	/// The producer's side of a promise.
	/// </summary>
	public class Deferred<T>
	{
		private readonly Promise<T> promise = new Promise<T>();

		public void Resolve(T value)
		{
			promise.Settle(true, value);
		}

		public void Reject()
		{
			promise.Settle(false, default(T));
		}

		public Promise<T> Promise()
		{
			return promise;
		}
	}
}

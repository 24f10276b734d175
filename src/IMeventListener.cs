/// <summary>
/// Receives events of type T from MeventDispatcher&lt;T&gt; once added as its listener.
/// </summary>
public interface IMeventListener<T>
{
	void OnMevent(T mevent);
}

/*
 * Tests small core pieces without starting a scene: stopwatch time text, listeners that remove
 * themselves or others while an event is being sent, deferreds settled before callbacks are
 * attached, and localized strings with arguments.
 */
using Promises;
using Xunit;

public class CoreTests
{
	[Fact]
	public void FormatTimeGivesMinutesSecondsAndHundredths()
	{
		// 75.5 s is 1 min 15 s and 50 hundredths, and the flag-less call drops the hundredths;
		// 59.999 gives 99 hundredths rather than rounding up to a minute.
		Assert.Equal("01:15:50", StopWatch.FormatTime(75.5f, true));
		Assert.Equal("01:15", StopWatch.FormatTime(75.5f));
		Assert.Equal("00:59:99", StopWatch.FormatTime(59.999f, true));
		Assert.Equal(3, StopWatch.FormatTime(3f, true).Split(':').Length);
	}

	/// <summary>
	/// Hears an event once, then leaves the dispatcher, and can take another listener out with it
	/// in the middle of the same dispatch.
	/// </summary>
	class Leaver : IMeventListener<Mevent>
	{
		public int Heard;
		public Leaver Other;
		public void OnMevent(Mevent mevent)
		{
			Heard++;
			MeventDispatcher<Mevent>.Instance.RemoveListener(this);
			if (Other != null) MeventDispatcher<Mevent>.Instance.RemoveListener(Other);
		}
	}

	[Fact]
	public void ListenersMayLeaveWhileAnEventIsSent()
	{
		var second = new Leaver();
		// Each Leaver leaves on hearing, and first also removes second before its turn, so second
		// hears nothing, third hears the first event once, and the second event reaches no one.
		var first = new Leaver { Other = second };
		var third = new Leaver();
		foreach (var l in new[] { first, second, third }) MeventDispatcher<Mevent>.Instance.AddListener(l);
		MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.NewMission));
		MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.NewMission));
		Assert.Equal((1, 0, 1), (first.Heard, second.Heard, third.Heard));
	}

	[Fact]
	public void ADeferredSettledBeforeDoneStillCallsBack()
	{
		var resolved = new Deferred<int>();
		resolved.Resolve(3);
		int value = 0;
		// Done and Fail attached after the deferred is settled still run at once, so value is set
		// before the assert.
		resolved.Promise().Done(v => value = v).Fail(() => value = -1);
		Assert.Equal(3, value);

		var rejected = new Deferred<int>();
		rejected.Reject();
		rejected.Promise().Done(v => value = v).Fail(() => value = -1);
		Assert.Equal(-1, value);
	}

	[Fact]
	public void LocalizationFormatsArgumentsAndGivesUnknownKeysBack()
	{
		Assert.Equal("Pallets: 12", Localization.Get("pallets_delivered", 12));
		Assert.Equal("-5 (10 s)", Localization.Get("stats_time_value", -5, 10));
		// An unknown key comes back as the key itself, and its arguments are ignored.
		Assert.Equal("no_such_key", Localization.Get("no_such_key", 1));
		Assert.Equal("Payment Declined", devm.StringUtils.SplitCamelCase("PaymentDeclined"));
	}
}

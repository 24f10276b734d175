/*
 * Fills a 3D delivery summary from the Mevent stored in its Link, using ScoreCalculator for the
 * time and damage deductions and the total pay.
 */
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

public class PalletDeliveredPopup3D : MonoBehaviour
{
	public TextMesh Title;
	public TextMesh Stats1;
	public TextMesh Stats2;
	public TextMesh Stats3;
	public TextMesh StatsValue1;
	public TextMesh StatsValue2;
	public TextMesh StatsValue3;

	private void Start()
	{
		var mevent = GetComponent<Link>().Get<Mevent>();
		var pallet = mevent.Pallet;
		var calcScore = new ScoreCalculator(pallet);

		Title.text = Localization.Get("pallet_" + mevent.Pallet.PalletType + "_Delivered");
		Stats1.text = Localization.Get("stats_time");
		Stats2.text = Localization.Get("stats_damage");
		Stats3.text = Localization.Get("stats_totalpay");

		// Deductions are negated for display, and the elapsed time is rounded to whole seconds,
		// e.g. 12.6 becomes 13.
		StatsValue1.text = Localization.Get("stats_time_value", -calcScore.TimeReduction, Mathf.RoundToInt(pallet.TimeSinceFirstForked));
		StatsValue2.text = Localization.Get("stats_damage_value", -calcScore.DamageReduction);
		StatsValue3.text = Localization.Get("stats_totalpay_value", calcScore.TotalScore);
	}
}

/*
 * Holds a flat set of string settings, one per named audio property, plus an id and a name.
 * getStringValueByKey resolves a property by its name. The lookup is a hand-written switch that
 * maps each audio_ property name to the property of the same name. It reaches every audio_
 * property declared here, but not id or name. Any key without a matching case, including null,
 * yields an empty string, while a matched but unset property yields null, so callers can get
 * either.
 */
namespace DDZ;

public class PlayersSoundConfigVo
{
	/// <summary>
	/// id and name have no case in getStringValueByKey, so asking for "id" or "name" returns an
	/// empty string; read them directly instead.
	/// </summary>
	public int id { get; set; }

	public string name { get; set; }

	/// <summary>
	/// Each string property from here down has a case in getStringValueByKey under its exact name.
	/// Adding a property without also adding a case makes its lookup return an empty string.
	/// Properties that are never set stay null.
	/// </summary>
	public string audio_wodeng { get; set; }

	public string audio_zhenpa { get; set; }

	public string audio_yizou { get; set; }

	public string audio_wozha { get; set; }

	public string audio_guniang { get; set; }

	public string audio_fengchui { get; set; }

	public string audio_boyibo { get; set; }

	public string audio_zhade { get; set; }

	public string audio_zhata { get; set; }

	public string audio_yata { get; set; }

	public string audio_rtc { get; set; }

	public string audio_cdp { get; set; }

	public string audio_cdz { get; set; }

	public string audio_csz { get; set; }

	public string audio_wolai { get; set; }

	public string audio_woshun { get; set; }

	public string audio_wozou { get; set; }

	public string audio_no { get; set; }

	public string audio_pass { get; set; }

	/// <summary>
	/// Numbered entries run from audio_0 through audio_14, fifteen in all; a key such as "audio_15"
	/// has no case and resolves to an empty string.
	/// </summary>
	public string audio_0 { get; set; }

	public string audio_1 { get; set; }

	public string audio_2 { get; set; }

	public string audio_3 { get; set; }

	public string audio_4 { get; set; }

	public string audio_5 { get; set; }

	public string audio_6 { get; set; }

	public string audio_7 { get; set; }

	public string audio_8 { get; set; }

	public string audio_9 { get; set; }

	public string audio_10 { get; set; }

	public string audio_11 { get; set; }

	public string audio_12 { get; set; }

	public string audio_13 { get; set; }

	public string audio_14 { get; set; }

	/// <summary>
	/// The pair series stops at audio_pair12, two short of the plain numbered series, so
	/// "audio_pair13" and "audio_pair14" resolve to an empty string.
	/// </summary>
	public string audio_pair0 { get; set; }

	public string audio_pair1 { get; set; }

	public string audio_pair2 { get; set; }

	public string audio_pair3 { get; set; }

	public string audio_pair4 { get; set; }

	public string audio_pair5 { get; set; }

	public string audio_pair6 { get; set; }

	public string audio_pair7 { get; set; }

	public string audio_pair8 { get; set; }

	public string audio_pair9 { get; set; }

	public string audio_pair10 { get; set; }

	public string audio_pair11 { get; set; }

	public string audio_pair12 { get; set; }

	public string audio_three_with_one { get; set; }

	public string audio_three_with_one_pair { get; set; }

	public string audio_bomb { get; set; }

	public string audio_four_with_two { get; set; }

	public string audio_four_with_two_pair { get; set; }

	public string audio_shunzi { get; set; }

	public string audio_continuous_pair { get; set; }

	public string audio_airplane { get; set; }

	public string audio_airplane_with_wing { get; set; }

	public string audio_rocket { get; set; }

	public string audio_three_one { get; set; }

	/// <summary>
	/// Like the pair series, the tuple series covers suffixes 0 through 12 only; "audio_tuple13"
	/// has no case and resolves to an empty string.
	/// </summary>
	public string audio_tuple0 { get; set; }

	public string audio_tuple1 { get; set; }

	public string audio_tuple2 { get; set; }

	public string audio_tuple3 { get; set; }

	public string audio_tuple4 { get; set; }

	public string audio_tuple5 { get; set; }

	public string audio_tuple6 { get; set; }

	public string audio_tuple7 { get; set; }

	public string audio_tuple8 { get; set; }

	public string audio_tuple9 { get; set; }

	public string audio_tuple10 { get; set; }

	public string audio_tuple11 { get; set; }

	public string audio_tuple12 { get; set; }

	public string audio_spade3first { get; set; }

	public string audio_not_rob { get; set; }

	public string audio_not_call { get; set; }

	public string audio_rob_dizhu { get; set; }

	public string audio_call_dizhu { get; set; }

	public string audio_1_point { get; set; }

	public string audio_2_point { get; set; }

	public string audio_3_point { get; set; }

	public string audio_bujiabei { get; set; }

	public string audio_jiabei { get; set; }

	public string audio_chaojijiabei { get; set; }

	public string audio_think { get; set; }

	public string audio_jinneng { get; set; }

	public string audio_paizhuo { get; set; }

	public string audio_chuchang { get; set; }

	public string audio_melverix1 { get; set; }

	public string audio_melverix2 { get; set; }

	public string audio_zaichuyizhang { get; set; }

	public string audio_zaichuliangzhang { get; set; }

	/// <summary>
	/// Numbered bomb entries cover 4 through 8 beside the unnumbered audio_bomb; "audio_bomb3" or
	/// "audio_bomb9" finds no case and resolves to an empty string.
	/// </summary>
	public string audio_bomb4 { get; set; }

	public string audio_bomb5 { get; set; }

	public string audio_bomb6 { get; set; }

	public string audio_bomb7 { get; set; }

	public string audio_bomb8 { get; set; }

	/// <summary>
	/// Numbered rocket entries cover 2 through 4 beside the unnumbered audio_rocket; there is no
	/// audio_rocket1, so that key resolves to an empty string.
	/// </summary>
	public string audio_rocket2 { get; set; }

	public string audio_rocket3 { get; set; }

	public string audio_rocket4 { get; set; }

	/// <summary>
	/// Returns the value of the property whose name equals res exactly, compared case-sensitively
	/// as a C# string switch does. For example, "audio_pair3" returns audio_pair3, whereas
	/// "Audio_pair3" or "audio_pair 3" match nothing. The result is null when the matched property
	/// was never set, and an empty string when res is null or unknown, so a caller testing for only
	/// one of these can miss the other.
	/// </summary>
	public string getStringValueByKey(string res)
	{
		// A null key skips the switch and goes straight to the empty-string return below.
		if (res != null)
		{
			switch (res)
			{
			case "audio_wodeng":
				return audio_wodeng;
			case "audio_zhenpa":
				return audio_zhenpa;
			case "audio_yizou":
				return audio_yizou;
			case "audio_wozha":
				return audio_wozha;
			case "audio_guniang":
				return audio_guniang;
			case "audio_fengchui":
				return audio_fengchui;
			case "audio_boyibo":
				return audio_boyibo;
			case "audio_zhade":
				return audio_zhade;
			case "audio_zhata":
				return audio_zhata;
			case "audio_yata":
				return audio_yata;
			case "audio_rtc":
				return audio_rtc;
			case "audio_cdp":
				return audio_cdp;
			case "audio_cdz":
				return audio_cdz;
			case "audio_csz":
				return audio_csz;
			case "audio_wolai":
				return audio_wolai;
			case "audio_woshun":
				return audio_woshun;
			case "audio_wozou":
				return audio_wozou;
			case "audio_no":
				return audio_no;
			case "audio_pass":
				return audio_pass;
			case "audio_0":
				return audio_0;
			case "audio_1":
				return audio_1;
			case "audio_2":
				return audio_2;
			case "audio_3":
				return audio_3;
			case "audio_4":
				return audio_4;
			case "audio_5":
				return audio_5;
			case "audio_6":
				return audio_6;
			case "audio_7":
				return audio_7;
			case "audio_8":
				return audio_8;
			case "audio_9":
				return audio_9;
			case "audio_10":
				return audio_10;
			case "audio_11":
				return audio_11;
			case "audio_12":
				return audio_12;
			case "audio_13":
				return audio_13;
			case "audio_14":
				return audio_14;
			case "audio_pair0":
				return audio_pair0;
			case "audio_pair1":
				return audio_pair1;
			case "audio_pair2":
				return audio_pair2;
			case "audio_pair3":
				return audio_pair3;
			case "audio_pair4":
				return audio_pair4;
			case "audio_pair5":
				return audio_pair5;
			case "audio_pair6":
				return audio_pair6;
			case "audio_pair7":
				return audio_pair7;
			case "audio_pair8":
				return audio_pair8;
			case "audio_pair9":
				return audio_pair9;
			case "audio_pair10":
				return audio_pair10;
			case "audio_pair11":
				return audio_pair11;
			case "audio_pair12":
				return audio_pair12;
			case "audio_three_with_one":
				return audio_three_with_one;
			case "audio_three_with_one_pair":
				return audio_three_with_one_pair;
			case "audio_bomb":
				return audio_bomb;
			// The cases follow a different order from the declarations, which does not matter
			// because every label is distinct and only an exact match is taken.
			case "audio_bomb4":
				return audio_bomb4;
			case "audio_bomb5":
				return audio_bomb5;
			case "audio_bomb6":
				return audio_bomb6;
			case "audio_bomb7":
				return audio_bomb7;
			case "audio_bomb8":
				return audio_bomb8;
			case "audio_four_with_two":
				return audio_four_with_two;
			case "audio_four_with_two_pair":
				return audio_four_with_two_pair;
			case "audio_shunzi":
				return audio_shunzi;
			case "audio_continuous_pair":
				return audio_continuous_pair;
			case "audio_airplane":
				return audio_airplane;
			case "audio_airplane_with_wing":
				return audio_airplane_with_wing;
			case "audio_rocket":
				return audio_rocket;
			case "audio_rocket2":
				return audio_rocket2;
			case "audio_rocket3":
				return audio_rocket3;
			case "audio_rocket4":
				return audio_rocket4;
			// audio_three_one is a separate property from audio_three_with_one; each key returns
			// only its own value.
			case "audio_three_one":
				return audio_three_one;
			case "audio_tuple0":
				return audio_tuple0;
			case "audio_tuple1":
				return audio_tuple1;
			case "audio_tuple2":
				return audio_tuple2;
			case "audio_tuple3":
				return audio_tuple3;
			case "audio_tuple4":
				return audio_tuple4;
			case "audio_tuple5":
				return audio_tuple5;
			case "audio_tuple6":
				return audio_tuple6;
			case "audio_tuple7":
				return audio_tuple7;
			case "audio_tuple8":
				return audio_tuple8;
			case "audio_tuple9":
				return audio_tuple9;
			case "audio_tuple10":
				return audio_tuple10;
			case "audio_tuple11":
				return audio_tuple11;
			case "audio_tuple12":
				return audio_tuple12;
			case "audio_spade3first":
				return audio_spade3first;
			case "audio_not_rob":
				return audio_not_rob;
			case "audio_not_call":
				return audio_not_call;
			case "audio_rob_dizhu":
				return audio_rob_dizhu;
			case "audio_call_dizhu":
				return audio_call_dizhu;
			case "audio_1_point":
				return audio_1_point;
			case "audio_2_point":
				return audio_2_point;
			case "audio_3_point":
				return audio_3_point;
			case "audio_bujiabei":
				return audio_bujiabei;
			case "audio_jiabei":
				return audio_jiabei;
			case "audio_chaojijiabei":
				return audio_chaojijiabei;
			case "audio_think":
				return audio_think;
			case "audio_jinneng":
				return audio_jinneng;
			case "audio_paizhuo":
				return audio_paizhuo;
			case "audio_chuchang":
				return audio_chuchang;
			case "audio_melverix1":
				return audio_melverix1;
			case "audio_melverix2":
				return audio_melverix2;
			case "audio_zaichuyizhang":
				return audio_zaichuyizhang;
			case "audio_zaichuliangzhang":
				return audio_zaichuliangzhang;
			}
		}
		// Fallback for null and unmatched keys; the empty string keeps this path distinct from an
		// unset property, which returns null.
		return "";
	}
}

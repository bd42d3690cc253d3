/// <summary>
/// Static settings and counters that outlive scene loads; Game.Play resets all five.
/// </summary>
public static class Global {
	public static bool SfxCondition = true;
	public static bool BgmCondition = true;
	public static int GameStart;
	public static bool Starting;
	public static int Interstitial;
}

/// <summary>
/// Pool of the black smoke shown when a hit costs a coin.
/// </summary>
public class BlackSmokePoolerScript : PoolerScript<BlackSmokePoolerScript> { }

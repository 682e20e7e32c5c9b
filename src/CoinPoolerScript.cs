/// <summary>
/// Pool of the coin pickup effect.
/// </summary>
public class CoinPoolerScript : PoolerScript<CoinPoolerScript> { }

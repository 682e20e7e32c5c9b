/// <summary>
/// Pool of the coin that pops off when a hit costs one.
/// </summary>
public class CoinPoolerScript1 : PoolerScript<CoinPoolerScript1> { }

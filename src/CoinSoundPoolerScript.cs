/// <summary>
/// Pool of coin pickup sounds.
/// </summary>
public class CoinSoundPoolerScript : PoolerScript<CoinSoundPoolerScript> { }

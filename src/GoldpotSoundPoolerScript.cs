/// <summary>
/// Pool of gold pot sounds.
/// </summary>
public class GoldpotSoundPoolerScript : PoolerScript<GoldpotSoundPoolerScript> { }

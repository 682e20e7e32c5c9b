/// <summary>
/// Pool of explosion sounds.
/// </summary>
public class ExplosionSoundPoolerScript : PoolerScript<ExplosionSoundPoolerScript> { }

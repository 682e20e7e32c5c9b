/// <summary>
/// Pool of power-up sounds.
/// </summary>
public class PowerUpSoundPoolerScript : PoolerScript<PowerUpSoundPoolerScript> { }

/// <summary>
/// Pool of potion drinking sounds.
/// </summary>
public class DrinkSoundPoolerScript : PoolerScript<DrinkSoundPoolerScript> { }

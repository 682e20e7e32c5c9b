/// <summary>
/// Pool of medipack sounds.
/// </summary>
public class MediPackSoundPoolerScript : PoolerScript<MediPackSoundPoolerScript> { }

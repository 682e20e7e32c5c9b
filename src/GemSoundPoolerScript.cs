/// <summary>
/// Pool of gem pickup sounds.
/// </summary>
public class GemSoundPoolerScript : PoolerScript<GemSoundPoolerScript> { }

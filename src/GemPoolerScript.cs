/// <summary>
/// Pool of the blue gem pickup effect.
/// </summary>
public class GemPoolerScript : PoolerScript<GemPoolerScript> { }

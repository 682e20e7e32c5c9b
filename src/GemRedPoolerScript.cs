/// <summary>
/// Pool of the red gem pickup effect.
/// </summary>
public class GemRedPoolerScript : PoolerScript<GemRedPoolerScript> { }

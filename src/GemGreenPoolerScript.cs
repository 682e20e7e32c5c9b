/// <summary>
/// Pool of the green gem pickup effect.
/// </summary>
public class GemGreenPoolerScript : PoolerScript<GemGreenPoolerScript> { }

/// <summary>
/// Pool of bomb explosions.
/// </summary>
public class ExplodePoolerScript : PoolerScript<ExplodePoolerScript> { }

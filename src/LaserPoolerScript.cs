/// <summary>
/// Pool of the flash shown when something is knocked out.
/// </summary>
public class LaserPoolerScript : PoolerScript<LaserPoolerScript> { }

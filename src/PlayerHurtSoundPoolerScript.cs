/// <summary>
/// Pool of the runner's hurt sounds.
/// </summary>
public class PlayerHurtSoundPoolerScript : PoolerScript<PlayerHurtSoundPoolerScript> { }

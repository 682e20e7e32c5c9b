/// <summary>
/// SuperchargedPoolerScript's pool under another name: each pool T has a current of its own.
/// </summary>
public class PoolerScript<T> : SuperchargedPoolerScript where T : PoolerScript<T>
{
    public static new T current;

    void Awake()
    {
        current = (T)this;
    }
}

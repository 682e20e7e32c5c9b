using UnityEngine;
using System.Text;

public class StringTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("Hello World");
        
        string s = GarbageFreeString(sb); // Do not call ToString(), no intermediate string created
        
        sb.Length = 0; // set it to empty.
        
        sb.Append("Good-bye");
        
        // Logs s after the builder was cleared and refilled, to show what the captured reference
        // holds.
        Debug.Log(s);


    }

    /// <summary>
    /// Reads StringBuilder's private _str field by reflection instead of calling ToString(). A
    /// runtime without that field gets ToString().
    /// </summary>
    public static string GarbageFreeString(StringBuilder sb)
    {
        string ret = (string)typeof(StringBuilder)
            .GetField("_str",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance
            )
            ?.GetValue(sb) ?? sb.ToString();
        return ret;
    }
}

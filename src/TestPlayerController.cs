using UnityEngine;

public class TestPlayerController : MonoBehaviour
{
    Vector3 direction;

    public bool isPlaying;
    public float speed;
    public float maxspeed = 17.2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isPlaying = true;
            // Direction starts at zero, so nothing moves until the first tap. After that, each tap
            // toggles between +Z and -X.
            direction = (direction == Vector3.forward ? Vector3.left : Vector3.forward);
        }

        // Overwrites speed every frame, so only maxspeed matters. Translate moves in local space.
        speed = maxspeed;
        // p = p0 + v * (t1 - t0)
        
        float step = speed * Time.deltaTime;
        
        transform.Translate(direction * step);
    }
}

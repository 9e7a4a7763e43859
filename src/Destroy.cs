using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float DestroyTime = 0.5f;

    // Update is called once per frame
    void Update()
    {
        // Runs every frame with the same delay, 0.5 seconds by default.
        Destroy(gameObject, DestroyTime);
    }
}

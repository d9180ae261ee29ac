/*
 * Spins the object about its local z axis each frame, by rotationSpeed degrees per second times
 * direction's sign.
 */
using UnityEngine;

public class RotationAnimation : MonoBehaviour
{
    [Range(1, 300)]
    public int rotationSpeed;

    [Header("Clock-wise and Anti-clockwise 1 and -1")]
    [Range(-1, 1)]
    public int direction;

    float rotation;

    void Start()
    {
        // A direction of 0 would stop the spin, so it falls back to 1.
        if (direction == 0)
        {
            direction = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        rotation = rotationSpeed * Time.deltaTime * direction;

        transform.Rotate(new Vector3(0, 0, rotation));
    }
}

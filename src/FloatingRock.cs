/*
 * Keeps a rigidbody rock floating at its starting height by pushing it up harder the further it
 * sinks below that height. It carries objects that enter its trigger by parenting them while they
 * stay, and it raises its mass during that time.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class FloatingRock : MonoBehaviour
{   
    public float force = 10f;

    public float weight = 2f;

    public Rigidbody rb;

    public float startY;

    public float bounceAmount;

    // Start is called before the first frame update
    void Start()
    {
        startY = transform.position.y;
        rb = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        other.transform.parent = this.transform;
        rb.mass = weight;
    }

    private void OnTriggerExit(Collider other)
    {
        other.transform.parent = null;
        // On exit the mass is set to 1, whatever the Rigidbody's mass was before.
        rb.mass = 1f;
    }

    void FixedUpdate()
    {
        if (transform.position.y <= startY)
        {
            // For example, with startY 5 and y 4.5, bounceAmount is 0.5 and the upward force is
            // 0.5 × 10 = 5 each physics step. Above startY no force is applied.
            bounceAmount = startY - transform.position.y;
            rb.AddForce(Vector3.up*bounceAmount*force);
        }

    }
}

/*
 * Sets the animator's DoorOpen trigger when a Player-tagged collider enters and DoorClose when it
 * leaves. The animator's own transitions decide what those triggers do.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    public Animator _animator;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            _animator.SetTrigger("DoorOpen");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _animator.SetTrigger("DoorClose");
        }
    }
}

/*
 * When a Player-tagged object with ThirdPersonMovement enters, marks it as at the keyboard and
 * subscribes StartCamera to its DeskEvent. Leaving undoes both, drops a menu not yet shown and
 * restores the player camera.
 * StartCamera swaps the tagged player camera for a Cinemachine virtual camera aimed at
 * FollowTarget, then shows the computer menu two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class DeskTrigger : MonoBehaviour
{
    public string ZoneLabel;
    public GameObject FollowTarget;
    public GameObject VirtualCamera;
    public GameObject MainCamera;
    public GameObject ComputerUIMenu;

    public CinemachineVirtualCamera cinemachineCamera;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void StartCamera()
    {
        // The tag search only finds active objects. If the player camera is already inactive,
        // nothing happens.
        MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");

        if (MainCamera != null)
        {
            MainCamera.SetActive(false);
            VirtualCamera.SetActive(true);
            cinemachineCamera.LookAt = FollowTarget.transform;
            cinemachineCamera.Follow = FollowTarget.transform;
            StartCoroutine(MenuShowDelay());
        }

    }

    IEnumerator MenuShowDelay()
    {
        yield return new WaitForSeconds(2);
        ComputerUIMenu.SetActive(true);
    }

    public void resetMainCamera()
    {
        // StartCamera turned the camera off, and the tag search skips inactive objects.
        if (MainCamera == null)
            MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");

        VirtualCamera.SetActive(false);
        MainCamera.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            var thirdPersonMovement = other.gameObject.GetComponent<ThirdPersonMovement>();

            if(thirdPersonMovement != null)
            {
                thirdPersonMovement.isAtKeyboard = true;
                // Each enter adds one handler and each exit removes one, so while the player
                // stays, one DeskEvent runs StartCamera once.
                thirdPersonMovement.DeskEvent += StartCamera;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            var thirdPersonMovement = other.gameObject.GetComponent<ThirdPersonMovement>();

            if (thirdPersonMovement != null)
            {
                thirdPersonMovement.isAtKeyboard = false;
                thirdPersonMovement.DeskEvent -= StartCamera;
                StopAllCoroutines();
                resetMainCamera();
            }
        }
    }
}

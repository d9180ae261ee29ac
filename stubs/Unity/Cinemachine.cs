/*
 * Stand-in for Cinemachine's virtual camera, written for this project's scripts: it keeps the
 * targets it is given; nothing is rendered. Not Cinemachine's code.
 */
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform LookAt { get; set; }

        public Transform Follow { get; set; }
    }
}

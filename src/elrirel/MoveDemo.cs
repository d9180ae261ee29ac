/*
 * Scrolling moves the object along y by -axis × _scrollSpeed: positive scroll acts only at y ≥ 0,
 * negative only at y ≤ 297.5.
 */
using UnityEngine;

namespace elrirel{
	public class MoveDemo : MonoBehaviour {
		public float _scrollSpeed;

	    private void Update()
	    {
	        float axis = Input.GetAxis("Mouse ScrollWheel");
	        if (transform.position.y >= 0 && Mathf.Sign(axis) == 1 || transform.position.y <= 297.5f && Mathf.Sign(axis) == -1)
	        {
	            transform.Translate(0, -axis * _scrollSpeed, 0);
	        }
	    }
	}
}

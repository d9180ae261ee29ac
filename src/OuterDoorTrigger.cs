/*
 * When an object tagged Player enters this door's trigger collider, asks the scene's SceneChanger
 * to load a scene, passing the door's own name and tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OuterDoorTrigger : MonoBehaviour
{
    SceneChanger sceneChanger;
    // Start is called before the first frame update
    void Start()
    {
        sceneChanger = FindObjectOfType<SceneChanger>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // If Start found no SceneChanger, entering the door does nothing.
            if(sceneChanger != null)
            {
                Debug.Log("SceneChanger Found");
                sceneChanger.LoadSceneFromDoor(this.gameObject.name, this.gameObject.tag);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
        }
    }
}

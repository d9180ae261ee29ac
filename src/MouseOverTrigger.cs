/*
 * Shows targetObject while the pointer is over this UI element and hides it otherwise, starting
 * hidden from Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MouseOverTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject targetObject;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden at start so the help text appears only on hover.
        targetObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        targetObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        targetObject.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class HelpMenuManager : MonoBehaviour
{
    public Button ExitGameBtn;
    // Start is called before the first frame update
    void Start()
    {
        ExitGameBtn.onClick.AddListener(() => { CloseMenu(); });
    }

    // Update is called once per frame
    void Update()
    {
    }

    void CloseMenu()
    {
        gameObject.SetActive(false);
    }
    
    
}

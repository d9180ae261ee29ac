using UnityEngine;

public class PlayerDialogManager : MonoBehaviour
{
    public GameObject Emote;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowEmote()
    {
        Emote.SetActive(true);
    }

    public void HideEmote()
    {
        Emote.SetActive(false);
    }

}

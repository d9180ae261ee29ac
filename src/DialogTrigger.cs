/*
 * While the player is inside this trigger, shows their emote and lets Return load this object's
 * text into the dialog manager and open its panel. Opening clears inTrigger, so the player must
 * leave and come back to open it again.
 */
using UnityEngine;

public class DialogTrigger : MonoBehaviour
{
    public DialogManager dialogManager;
    public PlayerDialogManager playerDialogManager;
    public bool inTrigger;
    public string dialogContent;

    // Start is called before the first frame update
    void Start()
    {
        

        // If no GameUI-tagged object exists, dialogManager keeps whatever was set in the
        // Inspector.
        GameObject dialogGameObject = GameObject.FindWithTag("GameUI");
        if (dialogGameObject == null)
        {
            return;
        }

        dialogManager = dialogGameObject.GetComponent<DialogManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(inTrigger && Input.GetKeyUp(KeyCode.Return))
        {
            dialogManager.SetDialogContent(dialogContent);
            dialogManager.OpenDialogMenu();
            inTrigger = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Assumes every Player-tagged collider carries PlayerDialogManager.
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }
}

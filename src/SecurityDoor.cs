/*
 * Blocks passage through a door unless the player carries a badge. When an object tagged Player
 * enters the trigger, the inventory found under the GameUI object is checked for the Badge item
 * type. With a badge the blocker is switched off; otherwise an emote is shown and pressing Return
 * opens the dialog with dialogContent. Leaving the trigger restores the blocker and hides the
 * emote.
 */
using System.Collections.Generic;
using UnityEngine;

public class SecurityDoor : MonoBehaviour
{
    InventoryManager inventory;

    public DialogManager dialogManager;
    public PlayerDialogManager playerDialogManager;

    public GameObject securityBlocker;

    public string dialogContent;

    public bool inTrigger = false;
    // Start is called before the first frame update
    void Start()
    {
        GetInventory();
        // The blocker starts active, so the door stays closed until a badged player enters.
        securityBlocker.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger && Input.GetKeyUp(KeyCode.Return))
        {
            dialogManager.SetDialogContent(dialogContent);
            dialogManager.OpenDialogMenu();
            // Cleared after opening so the dialog opens once per entry into the trigger.
            inTrigger = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // If no inventory was found at Start, entering does nothing at all, not even the emote.
        if (other.gameObject.tag == "Player" && inventory != null)
        {
            List<int> items = inventory.InventoryItems;
            foreach (int item in items)
            {
                if (item == (int)gameProtobuf.ItemType.Badge) // access card
                {
                    securityBlocker.SetActive(false);
                    // Returning here skips the emote and leaves inTrigger false, so Return does
                    // not open the dialog.
                    return;
                }
            }
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" )
        {
            securityBlocker.SetActive(true);
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }

    void GetInventory()
    {
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        if (gameUI != null)
        {
            dialogManager = gameUI.GetComponent<DialogManager>();
            Transform[] childTransforms = gameUI.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in childTransforms)
            {
                // If several children carry the Inventory tag, the last one found is kept.
                if (child.gameObject.tag == "Inventory")
                {
                    inventory = child.gameObject.GetComponent<InventoryManager>();
                }
            }
        }
    }
}

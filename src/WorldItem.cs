/*
 * Lets the player pick up an item while standing in its trigger. Pressing C first copies a
 * password dialog value into the network player's PasswordManager when the kind is GameItemType.
 * It then asks the inventory to add the kind and, if the inventory accepts it, destroys the object
 * after a short delay. The inventory and the network player are both found by tag.
 */
using UnityEngine;

public class WorldItem : MonoBehaviour {
    InventoryManager inventory;
    public string ItemLabel;
    public int ItemKind;
    bool inTrigger = false;

    public Player player;

    public gameProtobuf.WorldItem gameItem;

    // Start is called before the first frame update
    void Start() {
        GetInventory();
    }

    // Update is called once per frame
    void Update() {
        if (inTrigger) {
            if (Input.GetKeyDown(KeyCode.C)) {

                
                // The password is stored before the inventory check, so it is kept even if AddItem
                // refuses the item.
                if (ItemKind == (int)gameProtobuf.ItemType.GameItemType) {
                    SetPasswordItem();
                }
                
                
                if (inventory != null) {
                    if (inventory.AddItem(ItemKind)) {
                        StartCoroutine(ItemPickupDelay());
                    }
                }
                // Cleared on every press, accepted or not, so another pickup needs the player to
                // leave and re-enter the trigger.
                inTrigger = false;
            }
        }
    }

    private void SetPasswordItem() {
        GetNetworkPlayer();

        if (player != null) {
            if (gameItem != null) {
                foreach (var dialogEntry in gameItem.Dialog) {
                    if (dialogEntry.Key == "password") {
                        // Only the first entry keyed "password" is added; a missing player or
                        // gameItem adds nothing.
                        player.playerPkg.PlayerData.PasswordManager.Add(dialogEntry.Value);
                        return;
                    }
                }
            }
        }
    }

    private void SetContent(gameProtobuf.WorldItem item) {
        gameItem = item;
        ItemKind = (int)gameItem.Type;
        ItemLabel = gameItem.Name;
    }

    private void GetNetworkPlayer() {
        var networkPlayerObject = GameObject.FindGameObjectWithTag("NetworkPlayer");

        if (networkPlayerObject != null) {
            player = networkPlayerObject.GetComponent<Player>();
        }
    }

    //Delay the actual pickup so we can see the animation prior.
    System.Collections.IEnumerator ItemPickupDelay() {
        yield return new WaitForSeconds(0.8f);
        Destroy(gameObject);
    }

    private void GetInventory() {
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        if (gameUI != null) {
            // Inactive children are searched too; if several carry the Inventory tag, the last one
            // found wins.
            foreach (Transform child in gameUI.GetComponentsInChildren<Transform>(true)) {
                if (child.gameObject.tag == "Inventory") {
                    inventory = child.gameObject.GetComponent<InventoryManager>();
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            inTrigger = true;
        }
    }
    private void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            inTrigger = false;
        }
    }
}

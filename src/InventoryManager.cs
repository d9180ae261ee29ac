/*
 * Runs a slot-based inventory panel. InventoryItems holds item kinds, and each one is drawn as an
 * icon in a child named InventorySlot_1 to InventorySlot_9. Each slot's ExitButton drops that item
 * into the world. AddItem and DropItem change the list and then call ShiftSlots, which clears and
 * redraws every slot from the list. The mapping table built in Awake supplies each kind's world
 * prefab, icon, icon size and drop scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{
    public Button ExitBtn;

    public GameObject prefabWifiObject;
    public Sprite prefabWifiIcon;

    public GameObject prefabUsbObject;
    public Sprite prefabUsbIcon;

    public GameObject prefabBadgeObject;
    public Sprite prefabBadgeIcon;

    public GameObject prefabCloudObject;
    public Sprite prefabCloudIcon;

    public GameObject prefabPhoneObject;
    public Sprite prefabPhoneIcon;

    public InventoryDisplayMapping[] InventoryMapping;

    /// <summary>
    /// Element 0 is a placeholder that is never drawn. Every loop starts at 1, so InventoryItems[i]
    /// appears in InventorySlot_i, and a Count of 10 means nine real items.
    /// </summary>
    public List<int> InventoryItems = new List<int> { 0 };

    private UnityEngine.Events.UnityAction action;

    private void Awake()
    {
        // The table is built in Awake so that it exists before Start's AddItem redraws the slots.
        // A kind with no entry stays in the list but gets no icon or drop button.
        InventoryMapping = new InventoryDisplayMapping[]
        {
            new("usb", (int)gameProtobuf.ItemType.UsbSpeed, prefabUsbObject, prefabUsbIcon, 20f, 40f, 0.4f),
            new("cloud", (int)gameProtobuf.ItemType.CaptureACloud, prefabCloudObject, prefabCloudIcon, 40f, 24f, 0.4f),
            new("wifi", (int)gameProtobuf.ItemType.Wifi, prefabWifiObject, prefabWifiIcon, 35f, 40f, 0.2f),
            new("badge", (int)gameProtobuf.ItemType.Badge, prefabBadgeObject, prefabBadgeIcon, 40f, 40f, 0.2f),
            new("phone", (int)gameProtobuf.ItemType.Phone, prefabPhoneObject, prefabPhoneIcon, 25f, 40f, 0.2f)
        };
    }

    private void Start()
    {
        ExitBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });

        // The phone is drawn into its slot before the panel hides itself.
        AddItem((int)gameProtobuf.ItemType.Phone);
        
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void CloseMenu()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// The nullable return lets callers tell an unknown kind apart from a found one. If kinds
    /// repeat, the first match wins.
    /// </summary>
    private InventoryDisplayMapping? LookupItem(int kind)
    {
        foreach (var mapping in InventoryMapping)
        {
            if (mapping.kind == kind) return mapping;
        }

        return null;
    }

    /// <summary>
    /// A slot counts as empty when it has no direct child named "Item". Slot numbers with no
    /// matching child are skipped, and null means every existing slot is full.
    /// </summary>
    private InventorySlot? LookupNextEmptySlot()
    {
        for (var i = 1; i < 10; ++i)
        {
            var name = string.Format("InventorySlot_{0}", i);

            var target = gameObject.transform.Find(name);
            if (target != null)
            {
                InventorySlot slot;
                slot.target = target.gameObject;
                slot.index = i;

                // Check if empty
                var childCheck = slot.target.transform.Find("Item");
                if (childCheck == null) return slot;
            }
        }

        return null;
    }

    /// <summary>
    /// Items are not moved. Every "Item" object at any depth, including inactive ones, is destroyed
    /// and every drop button is reset, and then the slots are redrawn from the list. Removing an
    /// entry therefore slides the later items down one slot.
    /// </summary>
    private void ShiftSlots()
    {
        // Clear Old
        Debug.Log("ShiftSlots");
        for (var i = 1; i < 10; ++i)
        {
            var name = string.Format("InventorySlot_{0}", i);
            var target = gameObject.transform.Find(name);
            if (target != null)
            {
                var slotTarget = target.gameObject;
                foreach (var child in slotTarget.GetComponentsInChildren<Transform>(true))
                {
                    if (child.gameObject.name == "Item") Destroy(child.gameObject);
                }

                // Disable exit fit
                DisableExitButton(slotTarget);
            }
        }

        Debug.Log("ShiftSlots Destroy");
        // For example, with {0, Phone, Usb}, Phone goes to slot 1 and Usb to slot 2. Dropping
        // index 1 leaves {0, Usb}, and Usb is redrawn in slot 1.
        for (var i = 1; i < InventoryItems.Count; ++i)
        {
            var kind = InventoryItems[i];

            var target = LookupItem(kind);
            if (target != null)
            {
                var display = (InventoryDisplayMapping)target;
                var name = string.Format("InventorySlot_{0}", i);
                var slot = gameObject.transform.Find(name);
                if (slot != null)
                {
                    var prefabInstance = new GameObject();
                    prefabInstance.name = "Item";
                    // Adding an Image gives the new object a RectTransform, which the lines below
                    // use to parent, centre and size the icon.
                    var image = prefabInstance.AddComponent<Image>();
                    image.sprite = display.prefabIcon;
                    prefabInstance.GetComponent<RectTransform>().SetParent(slot);
                    prefabInstance.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    prefabInstance.GetComponent<RectTransform>().sizeDelta =
                        new Vector2(display.sizeX, display.sizeY);
                    prefabInstance.SetActive(true);

                    // Enable drop card
                    EnableExitButton(slot.gameObject, i);
                }
            }
        }
    }

    public void DropItem(int index)
    {
        Debug.Log("DropItem");
        if (InventoryItems.Count <= index) return;

        var target = LookupItem(InventoryItems[index]);
        Debug.Log("DropItem LookupItem");
        var mapping = (InventoryDisplayMapping)target;
        var player = GameObject.FindWithTag("Player");
        // Returning before RemoveAt keeps the item in the list when there is no player to drop it
        // beside.
        if (player == null) return;

        InventoryItems.RemoveAt(index);
        Debug.Log("DropItem RemoveAt");

        // The prefab spawns 0.5 units above the player and is scaled uniformly by the mapping's
        // scale.
        var prefabInstance = Instantiate(mapping.prefabObject,
            new Vector3(player.transform.position.x, player.transform.position.y + 0.5f, player.transform.position.z),
            Quaternion.identity);
        prefabInstance.transform.localScale = new Vector3(mapping.scale, mapping.scale, mapping.scale);

        var WorldItemPool = GameObject.FindWithTag("InstanceWorldItems");
        // Without an object tagged InstanceWorldItems, the dropped item stays at the scene root.
        if (WorldItemPool != null)
            prefabInstance.transform.parent = WorldItemPool.transform;
        Debug.Log("DropItem ShiftSlots");
        ShiftSlots();
    }

    public void EnableExitButton(GameObject target, int index)
    {
        var gameObjects = target.transform.Find("ExitButton");
        var component = gameObjects.gameObject.GetComponent<Button>();
        // Clearing the listeners first leaves exactly one drop handler after each redraw. The
        // lambda captures the index parameter, so each slot drops its own entry.
        component.onClick.RemoveAllListeners();
        action = () => { DropItem(index); };
        component.onClick.AddListener(action);

        gameObjects.gameObject.SetActive(true);
    }

    public void DisableExitButton(GameObject target)
    {
        // Every slot must have a child named "ExitButton", and this method hides it and removes
        // its listeners.
        var gameObjects = target.transform.Find("ExitButton");
        gameObjects.gameObject.SetActive(false);
        var component = gameObjects.gameObject.GetComponent<Button>();
        component.onClick.RemoveAllListeners();
    }

    public bool AddItem(int kind)
    {
        // Count includes the placeholder, so at 10 the call returns false and the list is
        // unchanged.
        if (InventoryItems.Count == 10) // 9 items in inventory
            return false;

        InventoryItems.Add(kind);
        ShiftSlots();
        return true;
    }

    /// <summary>
    /// This is a value type, so LookupItem hands back a copy, and DropItem's cast unwraps that
    /// copy.
    /// </summary>
    public struct InventoryDisplayMapping
    {
        public string name;
        public int kind;
        public GameObject prefabObject;
        public Sprite prefabIcon;
        public float sizeX;
        public float sizeY;
        public float scale;

        public InventoryDisplayMapping(string n, int k, GameObject prefab, Sprite icon, float x, float y, float s)
        {
            name = n;
            kind = k;
            prefabObject = prefab;
            prefabIcon = icon;
            sizeX = x;
            sizeY = y;
            scale = s;
        }
    }

    public struct InventorySlot
    {
        public int index;
        public GameObject target;
    }
}

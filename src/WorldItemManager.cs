/*
 * Remembers world items per scene, by scene name, so they can be rebuilt when a scene is loaded
 * again. SaveChildren snapshots every WorldItem under the InstanceWorldItems object, replacing
 * that scene's earlier entries, and then deactivates them. On each scene load, LoadCurrentScene
 * instantiates the mapped prefab for every stored entry of the active scene and parents it back
 * under InstanceWorldItems. Kinds map to prefabs through prefabMapping, and one persistent
 * Instance is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class WorldItemManager : MonoBehaviour {

    public static WorldItemManager Instance;
    public GameObject prefabWifiObject;
    public GameObject prefabUsbObject;
    public GameObject prefabBadgeObject;
    public GameObject prefabCloudObject;
    public GameObject prefabPhoneObject;

    /// <summary>
    /// Serializable so Unity can show and store the list; position and rotation are world space,
    /// while scale is local.
    /// </summary>
    [System.Serializable]
    public struct WorldItemState {
        public int Kind;
        public string Scene;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;
        
        public WorldItemState(int k, string s, Vector3 p, Quaternion r, Vector3 l) {
            Kind = k;
            Scene = s;
            position = p;
            rotation = r;
            localScale = l;
        }
    }

    public struct PrefabMap {
        public int Kind;
        public GameObject Prefab;
        public float sizeX;
        public float sizeY;
        public float scale;
        public PrefabMap(int k, GameObject p, float x, float y, float s) {
            Kind = k;
            Prefab = p;
            sizeX = x;
            sizeY = y;
            scale = s;
        }
    }

    public List<WorldItemState> wordItemStates = new List<WorldItemState>();
    public PrefabMap[] prefabMapping;

    void Start() {
        
        if (Instance == null) {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this) {
            Destroy(gameObject);
        }

        prefabMapping = new PrefabMap[] {
            new PrefabMap((int)gameProtobuf.ItemType.UsbSpeed, prefabUsbObject, 20, 40, .4f),
            new PrefabMap((int)gameProtobuf.ItemType.CaptureACloud, prefabCloudObject, 40, 24, .4f),
            new PrefabMap((int)gameProtobuf.ItemType.Wifi, prefabWifiObject, 35, 40, .2f),
            new PrefabMap((int)gameProtobuf.ItemType.Badge, prefabBadgeObject, 40, 40, .2f),
            new PrefabMap((int)gameProtobuf.ItemType.Phone, prefabPhoneObject, 25, 40, .2f)
        };
    }

    void OnEnable() {
        SceneManager.sceneLoaded += this.OnSceneLoaded;
    }

    void OnDisable() {
        SceneManager.sceneLoaded -= this.OnSceneLoaded;
    }

  
    /// <summary>
    /// Entries are chosen by the active scene's name, not by the scene argument.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        LoadCurrentScene();
    }


    // Update is called once per frame
    void Update() {
    }

    void ClearCurrentScene() {
        var gameScene = SceneManager.GetActiveScene();
        // Walks backwards so RemoveAt never shifts an unvisited entry: for [A in s1, B in s2, C in
        // s1] while in s1, index 2 removes C, index 1 keeps B and index 0 removes A.
        for (int ii = wordItemStates.Count-1; ii >=0; ii--) {
            if (wordItemStates[ii].Scene == gameScene.name) {
                wordItemStates.RemoveAt(ii);
            }
        }
    }

    GameObject LookupPrefab(int Kind) {
        GameObject prefabObject = null;

        // The first entry with a matching Kind wins, so each kind should appear only once.
        foreach (PrefabMap entry in prefabMapping) {
            if (entry.Kind == Kind) {
                prefabObject = entry.Prefab;
                break;
            }
        }
        return prefabObject;
    }



    void LoadCurrentScene() {
        var gameScene = SceneManager.GetActiveScene();
        foreach (var state in wordItemStates) {
            if (state.Scene != gameScene.name) {
                continue;
            }
            GameObject itemObject = LookupPrefab(state.Kind);
            // Kinds with no prefab are skipped silently, and their entries stay in the list.
            if (itemObject != null) {
                GameObject newItem = Instantiate(itemObject, state.position, state.rotation);
    
    
                // Without an InstanceWorldItems object the item stays at the scene root, where
                // SaveChildren will not find it.
                var children = GameObject.FindWithTag("InstanceWorldItems");
                if (children != null) {
                    newItem.transform.parent = children.transform;
                }
                // Parenting keeps the world scale, so the saved local scale is set after it.
                newItem.transform.localScale = state.localScale;
            }
        }
    }


    public void SaveChildren() {
        var children = GameObject.FindWithTag("InstanceWorldItems");
        if (children == null) {
            return;
        }


        var gameScene = SceneManager.GetActiveScene();

        // Earlier entries for this scene are dropped first, so saving twice replaces rather than
        // duplicates.
        ClearCurrentScene();

        foreach (Transform child in children.GetComponentsInChildren<Transform>(true)) {
            

            var wi = child.gameObject.GetComponent<WorldItem>();
            if (wi != null) {
                wordItemStates.Add(new WorldItemState(wi.ItemKind, gameScene.name, child.position, child.rotation, child.localScale));
            }
            // Every transform found, including the container itself and objects that are not
            // items, is deactivated rather than destroyed.
            child.gameObject.SetActive(false);
        }
    }

    public void AddItem() {

    }

}

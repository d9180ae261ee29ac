/*
 * Keeps a single persistent object that moves the player between scenes and works out where they
 * appear. A door or menu call records the active scene and the name and tag of what was used, then
 * LoadLevel loads the next scene asynchronously. Once loading ends, SetSpawnPoint looks up the
 * arrival target in sceneMapping from those recorded values, finds that object's SpawnEnter child,
 * stores its position in spawnPoint and raises SpawnEvent with it. The recorded scene and target
 * are the state shared between leaving one scene and arriving in the next, so they must be written
 * before the load starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    /// <summary>
    /// One directed link: leaving previousScene through an object whose name or tag equals
    /// previousTarget leads to currentScene, arriving at the object tagged or named currentTarget.
    /// Each return trip is its own entry.
    /// </summary>
    [System.Serializable]
    public struct SceneMapping
    {
        public string previousScene;
        public string previousTarget;
        public string currentScene;
        public string currentTarget;
        public SceneMapping(string previousScene, string previousTarget, string currentScene, string currentTarget)
        {
            this.previousScene = previousScene;
            this.previousTarget = previousTarget;
            this.currentScene = currentScene;
            this.currentTarget = currentTarget;
        }
    }

    /// <summary>
    /// Written just before a load and read after it by getSceneSpawnPoint; previousTargetTag gives
    /// a second value to match against an entry's previousTarget.
    /// </summary>
    public string previousScene;
    public string previousTarget;
    public string previousTargetTag;

    /// <summary>
    /// Static reference to the surviving copy; SetSpawnPoint writes spawnPoint and raises
    /// SpawnEvent through it.
    /// </summary>
    public static SceneChanger Instance;

    /// <summary>
    /// Position of the SpawnEnter child found after the latest load; left unchanged when no spawn
    /// object is found.
    /// </summary>
    public Vector3 spawnPoint;

    /// <summary>
    /// Set to true only once a spawn point has been found after a load.
    /// </summary>
    public bool sceneLoaded;
    AsyncOperation asyncLoadLevel;

    /// <summary>
    /// Subscribers receive the spawn position each time a scene load finds one.
    /// </summary>
    public event System.Action<Vector3> SpawnEvent;

    /**
     * Add entries here when a new scene needs to be hooked up
     * when moving from the previous scene to the current scene
     */
    public static SceneMapping[] sceneMapping = {
        new SceneMapping("MainMenu", "NewGameBtn", "GameMain", "NewGame"),
        new SceneMapping("MainMenu", "LoadGameBtn", "GameMain", "NewGame"),

        // building 10
        new SceneMapping("GameMain", "bldg_10_innerenter", "bldg_10_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_10_enter", "bldg_10_floor_1_scene", "OuterDoor"),
        new SceneMapping("bldg_10_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_10_innerenter"),
        new SceneMapping("bldg_10_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_10_enter"),

        // building 12
        new SceneMapping("bldg_12_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_12_innerenter"),
        new SceneMapping("bldg_12_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_12_enter"),
        new SceneMapping("bldg_12_floor_1_scene", "upstairs_level1", "bldg_12_floor_2_scene", "upstairs_level2"),
        new SceneMapping("bldg_12_floor_2_scene", "upstairs_level2", "bldg_12_floor_1_scene", "upstairs_level1"),
        new SceneMapping("GameMain", "bldg_12_innerenter", "bldg_12_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_12_enter", "bldg_12_floor_1_scene", "OuterDoor"),

        // building 16
        new SceneMapping("bldg_16_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_16_innerenter"),
        new SceneMapping("bldg_16_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_16_enter"),
        new SceneMapping("bldg_16_floor_1_scene", "upstairs_level1", "bldg_16_floor_2_scene", "upstairs_level2"),
        new SceneMapping("bldg_16_floor_2_scene", "upstairs_level2", "bldg_16_floor_1_scene", "upstairs_level1"),
        new SceneMapping("bldg_16_floor_2_scene", "InnerDoorTrigger", "GameMain", "bldg_16_17_bridge"),
        new SceneMapping("bldg_16_floor_2_scene", "OuterDoorTrigger", "GameMain", "bldg_16_14_bridge"),
        new SceneMapping("GameMain", "bldg_16_innerenter", "bldg_16_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_16_enter", "bldg_16_floor_1_scene", "OuterDoor"),
        new SceneMapping("GameMain", "bldg_16_17_bridge", "bldg_16_floor_2_scene", "OuterDoor"),
        new SceneMapping("GameMain", "bldg_16_14_bridge", "bldg_16_floor_2_scene", "InnerDoor"),

        // building 14
        new SceneMapping("bldg_14_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_14_innerenter"),
        new SceneMapping("bldg_14_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_14_enter"),
        new SceneMapping("bldg_14_floor_1_scene", "upstairs_level1", "bldg_14_floor_2_scene", "upstairs_level2"),
        new SceneMapping("bldg_14_floor_2_scene", "upstairs_level2", "bldg_14_floor_1_scene", "upstairs_level1"),
        new SceneMapping("bldg_14_floor_2_scene", "OuterDoorTrigger", "GameMain", "bldg_14_16_bridge"),
        new SceneMapping("GameMain", "bldg_14_innerenter", "bldg_14_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_14_enter", "bldg_14_floor_1_scene", "OuterDoor"),
        new SceneMapping("GameMain", "bldg_14_16_bridge", "bldg_14_floor_2_scene", "OuterDoor"),

        // building 17
        new SceneMapping("bldg_17_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_17_innerenter"),
        new SceneMapping("bldg_17_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_17_enter"),
        new SceneMapping("bldg_17_floor_1_scene", "upstairs_level1", "bldg_17_floor_2_scene", "upstairs_level2"),
        new SceneMapping("bldg_17_floor_2_scene", "upstairs_level2", "bldg_17_floor_1_scene", "upstairs_level1"),
        new SceneMapping("bldg_17_floor_2_scene", "OuterDoorTrigger", "GameMain", "bldg_17_16_bridge"),
        new SceneMapping("GameMain", "bldg_17_innerenter", "bldg_17_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_17_enter", "bldg_17_floor_1_scene", "OuterDoor"),
        new SceneMapping("GameMain", "bldg_17_16_bridge", "bldg_17_floor_2_scene", "OuterDoor"),

        // building 18
        new SceneMapping("bldg_18_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_18_innerenter"),
        new SceneMapping("bldg_18_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_18_enter"),
        new SceneMapping("bldg_18_floor_1_scene", "upstairs_level1", "bldg_18_floor_2_scene", "upstairs_level2"),
        new SceneMapping("bldg_18_floor_2_scene", "upstairs_level2", "bldg_18_floor_1_scene", "upstairs_level1"),
        new SceneMapping("GameMain", "bldg_18_innerenter", "bldg_18_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_18_enter", "bldg_18_floor_1_scene", "OuterDoor"),

        // building 15
        new SceneMapping("GameMain", "bldg_15_innerenter", "bldg_15_floor_1_scene", "InnerDoor"),
        new SceneMapping("GameMain", "bldg_15_enter", "bldg_15_floor_1_scene", "OuterDoor"),
        new SceneMapping("bldg_15_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_15_innerenter"),
        new SceneMapping("bldg_15_floor_1_scene", "OuterDoorTrigger", "GameMain", "bldg_15_enter"),

        // building 11
        new SceneMapping("bldg_11_floor_1_scene", "InnerDoorTrigger", "GameMain", "bldg_11_innerenter"),
        new SceneMapping("bldg_11_floor_1_scene", "upstairs_level1", "bldg_11_floor_2_scene", "upstairs_level2"),
        new SceneMapping("bldg_11_floor_2_scene", "upstairs_level2", "bldg_11_floor_1_scene", "upstairs_level1"),
        new SceneMapping("GameMain", "bldg_11_innerenter", "bldg_11_floor_1_scene", "InnerDoor"),
    };

    /// <summary>
    /// The first SceneChanger to wake becomes Instance and survives scene loads; any later copy,
    /// such as one placed in a reloaded scene, destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        { // if the instance does not exist and we don't have this instance assigned
            DontDestroyOnLoad(gameObject); // so we aren't destroyed when we reload levels
            Instance = this; // assigned instance to this instance
        }
        else
        {

            if (Instance != this)
            {
                // if we have a copy of this that's not us (this).
                Destroy(gameObject); // we are destroyed (a copy already exists)
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs after the new scene is active, so the active name is the arrival scene while
    /// previousScene still holds the departure scene. The first entry whose two scenes match and
    /// whose previousTarget equals the recorded name or tag wins. Example: leaving GameMain through
    /// bldg_12_enter into bldg_12_floor_1_scene matches the entry that yields OuterDoor.
    /// </summary>
    string getSceneSpawnPoint()
    {
        string currentScene = SceneManager.GetActiveScene().name;
        foreach (SceneMapping s in sceneMapping)
        {
            if (s.currentScene == currentScene && s.previousScene == previousScene)
            {
                if (s.previousTarget == previousTarget || s.previousTarget == previousTargetTag)
                {
                    return s.currentTarget;
                }
            }
        }

        // Returned when no entry matches the recorded departure and the arrival scene.
        return "";
    }

    public void SetPrevScene()
    {
        previousScene = SceneManager.GetActiveScene().name;
    }

    public void SetPrevTarget(string target, string tag)
    {
        previousTarget = target;
        previousTargetTag = tag;
    }

    /// <summary>
    /// Loads targetName directly as a scene, with no lookup in sceneMapping, while still recording
    /// it as the previous target. For a spawn to be found afterwards, the name or tag passed has to
    /// equal an entry's previousTarget: from MainMenu, loading GameMain with tag NewGameBtn
    /// resolves to NewGame.
    /// </summary>
    public void LoadSceneFromGameMenu(string targetName, string targetTag)
    {
        SetPrevScene();
        SetPrevTarget(targetName, targetTag);
        StartCoroutine(LoadLevel(targetName));
    }

    /// <summary>
    /// Finds the first entry leaving the active scene through an object with this name or tag,
    /// saves world items, records the departure and loads that entry's currentScene; if no entry
    /// matches, nothing happens.
    /// </summary>
    public void LoadSceneFromDoor(string targetName, string targetTag)
    {

        string currentScene = SceneManager.GetActiveScene().name;
        if (targetTag == "SecurityDoor")
        {
            // security doors do not change the scene
            return;
        }

        foreach (SceneMapping s in sceneMapping)
        {
            if (s.previousScene == currentScene)
            {
                // Either the object's name or its tag may match, so one value such as
                // InnerDoorTrigger serves the door in every building floor scene.
                if (targetName == s.previousTarget || targetTag == s.previousTarget)
                {
                    // save items on current scene
                    // find all world item children and change scene
                    GameObject wim = GameObject.FindWithTag("WorldItemManager");
                    // Items are saved while the current scene still exists; without an object
                    // tagged WorldItemManager this step is skipped.
                    if (wim != null)
                    {
                        WorldItemManager c = wim.GetComponent<WorldItemManager>();
                        c.SaveChildren();
                    }
                    // Must run before LoadLevel: once the new scene is active, SetPrevScene would
                    // record the arrival scene instead, and getSceneSpawnPoint would compare
                    // against the wrong departure scene.
                    SetPrevScene();
                    SetPrevTarget(targetName, targetTag);
                    StartCoroutine(LoadLevel(s.currentScene));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs as a coroutine on this persistent object, so it keeps running across the load.
    /// </summary>
    IEnumerator LoadLevel(string targetName)
    {
        // Single mode unloads the current scenes; this object survives because Awake marked it
        // DontDestroyOnLoad.
        asyncLoadLevel = SceneManager.LoadSceneAsync(targetName, LoadSceneMode.Single);
        // Polls once per frame until loading completes, so SetSpawnPoint runs against the loaded
        // scene.
        while (!asyncLoadLevel.isDone)
        {
            yield return null;
        }
        Debug.Log("LoadLevel Finished");
        SetSpawnPoint();
    }

    /// <summary>
    /// Resolves the arrival target to a position. If either the target object or its SpawnEnter
    /// child is missing, it exits silently, leaving spawnPoint, sceneLoaded and SpawnEvent
    /// untouched.
    /// </summary>
    void SetSpawnPoint() {
        string spawnObj = getSceneSpawnPoint();
        GameObject spawnPosObj = null;
        // FindWithTag throws when the string is not a defined tag, so targets that are object
        // names fall back to a lookup by name.
        try {
            spawnPosObj = GameObject.FindWithTag(spawnObj);
        } catch (System.Exception)
        {
            // spawn was not actual tag... now trying name
            spawnPosObj = GameObject.Find(spawnObj);
        }

        if (spawnPosObj == null) {
            return;
        }
        Transform spawnTransform = spawnPosObj.transform.Find("SpawnEnter");
        if (spawnTransform == null)
        {
            return;
        }
        // Written through Instance, which is this object once any duplicates have destroyed
        // themselves.
        Instance.spawnPoint = spawnTransform.position;
        sceneLoaded = true;
        Instance.SpawnEvent?.Invoke(spawnTransform.position);
    }
}

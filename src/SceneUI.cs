/*
 * Shows a readable name for the active scene in the SceneNameDisplay text. GetDisplayName looks up
 * the active scene in AllScenes. The text is set in Start and again each time SceneManager reports
 * a loaded scene, through a handler subscribed only while the component is enabled. A scene not
 * listed in the table yields an empty text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneUI : MonoBehaviour
{

    public struct SceneNameMapping
    {
        public string SceneName;
        public string DisplayName;
        public SceneNameMapping(string name, string display)
        {
            SceneName = name;
            DisplayName = display;
        }
    }

    private static SceneNameMapping[] AllScenes = {
        new SceneNameMapping("GameMain", "Main Campus"),
        new SceneNameMapping("bldg_10_floor_1_scene", "Building 10 Floor 1"),
        new SceneNameMapping("bldg_11_floor_1_scene", "Building 11 Floor 1"),
        new SceneNameMapping("bldg_11_floor_2_scene", "Building 11 Floor 2"),
        new SceneNameMapping("bldg_12_floor_1_scene", "Building 12 Floor 1"),
        new SceneNameMapping("bldg_12_floor_2_scene", "Building 12 Floor 2"),
        new SceneNameMapping("bldg_14_floor_1_scene", "Building 14 Floor 1"),
        new SceneNameMapping("bldg_14_floor_2_scene", "Building 14 Floor 2"),
        new SceneNameMapping("bldg_15_floor_1_scene", "Building 15 Floor 1"),
        new SceneNameMapping("bldg_16_floor_1_scene", "Building 16 Floor 1"),
        new SceneNameMapping("bldg_16_floor_2_scene", "Building 16 Floor 2"),
        new SceneNameMapping("bldg_17_floor_1_scene", "Building 17 Floor 1"),
        new SceneNameMapping("bldg_17_floor_2_scene", "Building 17 Floor 2"),
        new SceneNameMapping("bldg_18_floor_1_scene", "Building 18 Floor 1"),
        new SceneNameMapping("bldg_18_floor_2_scene", "Building 18 Floor 2"),
    };

    public Text SceneNameDisplay;

    /// <summary>
    /// Scans the whole table without stopping, so the last entry matching either the active scene
    /// or target decides; with no match the result stays empty. The calls shown pass no target, so
    /// only the active scene counts.
    /// </summary>
    private string GetDisplayName(string target = "") {
        string displayName = "";
        string currentScene = SceneManager.GetActiveScene().name;
        foreach (SceneNameMapping s in AllScenes) {
            if (currentScene == s.SceneName || target == s.SceneName) {
                displayName = s.DisplayName;
            }
        }
        return displayName;
    }

    /// <summary>
    /// Paired with OnDisable so a disabled or destroyed component is no longer called on scene
    /// loads.
    /// </summary>
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // SceneNameDisplay is optional; without it the handler changes nothing.
        if (SceneNameDisplay != null)
        {
            SceneNameDisplay.text = GetDisplayName();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Sets the text at startup as well, so it does not depend on receiving a load event.
        if (SceneNameDisplay != null)
        {
            SceneNameDisplay.text = GetDisplayName();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

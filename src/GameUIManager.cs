/*
 * Acts as a persistent UI root. The first instance survives scene loads, wires the help and
 * inventory buttons, and shows MainMenu only when the active scene is named "MainMenu". A
 * sceneLoaded handler, subscribed while the object is enabled, forces MainMenu off whenever
 * "GameMain" becomes the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUIManager : MonoBehaviour
{
    [SerializeField]
    public Button HelpMenuBtn;

    public Button InventoryBtn;
    public Button LoadGameBtn ;
    public Button NewGameBtn;
    public Button SaveGameBtn;
    public GameObject MainMenu;
    public GameObject HelpMenu;
    public GameObject InventoryMenu;

    public static GameUIManager Instance;

    void Start()
    {
        // Logic for UI Singleton, can only have one instance
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            // Destroy takes effect at the end of the frame, so a duplicate still runs the rest of
            // Start.
            Destroy(gameObject);
        }

        // The help button's listener calls ShowMainMenu and opens MainMenu. HelpMenu is never
        // activated here.
        HelpMenuBtn.onClick.AddListener(()=>{ShowMainMenu();});
        InventoryBtn.onClick.AddListener(() => { ShowInventory(); });
        // set UI according to scene
        var activeScene = SceneManager.GetActiveScene().name;
        if ("MainMenu" == activeScene)
        {
            MainMenu.SetActive(true);
        }
        else
        {
            MainMenu.SetActive(false);
        }
        HelpMenu.SetActive(false);
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += GameUIOnSceneLoaded;
    }

    void OnDisable()
    {
        // Unsubscribing on disable stops a disabled or destroyed instance from still receiving
        // scene-load events.
        SceneManager.sceneLoaded -= GameUIOnSceneLoaded;
    }
    
    void GameUIOnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("GameUI SceneLoaded trigger");
        // Force turn off main UI
        var activeScene = SceneManager.GetActiveScene().name;
        if ("GameMain" == activeScene)
        {
            MainMenu.SetActive(false);
        }
    }

    void Update()
    {
        
    }
    
    void ShowMainMenu()
    {
        MainMenu.SetActive(true); 
    }
    
    void ShowInventory()
    {
        InventoryMenu.SetActive(true);

    }
    
    

}

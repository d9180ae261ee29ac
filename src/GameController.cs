using System.Collections.Generic;
using gameProtobuf;
using UnityEngine;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public GameObject gamePlayer;
    public GameObject playerPrefab;
    public GameObject GameUI;
    public GameObject SceneChanger;
    public GameObject WorldItemManager;
    public GameObject InitPlayerPosition;

    public GameObject GameUIPrefab;
    public GameObject SceneChangerPrefab;
    public GameObject WorldItemManagerPrefab;
    
    public List<GameObject> playerAvatars =new List<GameObject>();
    public Player networkPlayer;
    
    
    // Start is called before the first frame update
    // Desc: Instantiate and manage UI, base setup across scene level.
    //       Instantiate should at last once per scene. Should not require  sceneload trigger.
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
            Destroy(gameObject);
        }

        InitGame();
    }

    void InitGame()
    {
        // Init Player
        var posTarget = InitPlayerPosition != null ? InitPlayerPosition.transform : null;
        if (posTarget != null)
        {
            gamePlayer = Instantiate(playerPrefab, posTarget.position, posTarget.rotation);
        }
        else
        {
            gamePlayer = Instantiate(playerPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        }

        // Init UI
        GameUI = Instantiate(GameUIPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        
        // Init SceneChanger
        SceneChanger = Instantiate(SceneChangerPrefab, new Vector3(0, 0, 0), Quaternion.identity);

        // Init WorldItemManager     
        WorldItemManager = Instantiate(WorldItemManagerPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        
        // Bind players attrtibutes. if present
        var playerTarget = GameObject.FindWithTag("NetworkPlayer");
        if (playerTarget != null)
        {
            var player = playerTarget.GetComponent<Player>();
            networkPlayer = player;
            
        }
    }

    void SetNewGame()
    {
        
        if (networkPlayer !=null)
        {
            
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Runs the client's main menu. The buttons send new, load and save requests through the local
 * player's networked Player component, and static Player events call the handlers here with the
 * results. Update polls until the local player exists, then asks once whether a saved player
 * exists, and only a positive answer enables the load button. A new or loaded game hands off to
 * the SceneChanger to open GameMain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using gameProtobuf;
using Mirror;

public class MainMenuManager : MonoBehaviour
{
    public Button LoadGameBtn;
    public Button NewGameBtn;
    public Button SaveGameBtn;
    public Button ExitGameBtn;
    public Button HelpMenuBtn;
    public GameObject HelpMenu;
    /// <summary>
    /// Set to true once the existence check is sent, so Update stops polling and the check is never
    /// repeated.
    /// </summary>
    bool networkReady;
    public SceneChanger sceneChanger;

    void Awake()
    {
        // Handlers are attached in Awake, before Update can send any request, so no reply arrives
        // without a listener.
        Player.OnCheck += OnPlayerCheck;
        Player.OnNewGameCreate += OnNewGame;
        Player.OnLoadGame += OnLoadGame;
        Player.OnSaveGame += OnSaveGame;

        NewGameBtn.onClick.AddListener(() =>
        {
            SendNewGame();
        });
        LoadGameBtn.onClick.AddListener(() =>
        {
            SendLoadGame();
        });
        SaveGameBtn.onClick.AddListener(() =>
        {
            SendSaveGame();
        });
        HelpMenuBtn.onClick.AddListener(() =>
        {
            ShowHelpMenu();
        });
        // Only the exit button is optional; the other buttons must be assigned or Awake throws a
        // NullReferenceException.
        if (ExitGameBtn != null)
        {
            ExitGameBtn.onClick.AddListener(() =>
            {
                CloseMenu();
            });
        }
    }

    void OnDestroy()
    {
        Player.OnCheck -= OnPlayerCheck;
        Player.OnNewGameCreate -= OnNewGame;
        Player.OnLoadGame -= OnLoadGame;
        Player.OnSaveGame -= OnSaveGame;
    }

    // Start is called before the first frame update
    void Start()
    {
        networkReady = false;
        // Stays disabled until OnPlayerCheck reports an existing player; an answer of false leaves
        // it off.
        LoadGameBtn.interactable = false;
        // A SceneChanger tagged in the scene replaces any Inspector assignment; if none is tagged,
        // the assigned one is kept.
        GameObject ctrlObj = GameObject.FindWithTag("SceneChanger");
        if (ctrlObj != null)
        {
            sceneChanger = ctrlObj.GetComponent<SceneChanger>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!networkReady)
        {
            // Both the connection and its player identity must exist before the Player component
            // can be reached.
            if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
            {
                NetworkClient.connection.identity.GetComponent<Player>().CheckPlayerExists();
                networkReady = true;
            }
        }
    }

    void OnPlayerCheck(Player player, bool exists)
    {
        Debug.Log("OnPlayerCheck");
        if (exists)
        {
            LoadGameBtn.interactable = true;
        }
    }

    void SendNewGame()
    {
        // Without a connected local player the click does nothing, and the same holds for load and
        // save.
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            NetworkClient.connection.identity.GetComponent<Player>().CreateNewGame();
        }
    }

    void SendLoadGame()
    {
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            NetworkClient.connection.identity.GetComponent<Player>().LoadGame();
        }
    }

    void SendSaveGame()
    {
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            NetworkClient.connection.identity.GetComponent<Player>().SaveGame();
        }
    }

    void OnNewGame(Player player, PlayerPackage playerPkg)
    {
        GameObject obj = GameObject.FindWithTag("PlayerCamera");
        if(obj != null)
        {
            obj.SetActive(true);
        }

        // Clears IsGameOver on the tagged GameOverManager before the new game's scene loads.
        GameObject gameOverObj = GameObject.FindWithTag("GameOverManager");
        if(gameOverObj != null)
        {
            gameOverObj.GetComponent<GameOverManager>().IsGameOver = false;
        }

        if (player.playerPkg != null)
        {
            Debug.Log(player.playerPkg);
            Debug.Log(player.playerPkg.PlayerData);
            if (player.playerPkg.PlayerData != null)
            {
                Debug.Log("playerPkg.WorldItems.List");
            }
        }
        
         
        // The second argument names the button that led here; OnLoadGame passes LoadGameBtn the
        // same way.
        sceneChanger.LoadSceneFromGameMenu("GameMain", "NewGameBtn");
    }

    void OnLoadGame(Player player)
    {
        Debug.Log("OnLoadGame Success!");

        sceneChanger.LoadSceneFromGameMenu("GameMain", "LoadGameBtn");
    }

    /// <summary>
    /// Only logs the outcome; the menu stays as it is either way.
    /// </summary>
    void OnSaveGame(Player player, bool isSaved)
    {
        if (isSaved)
        {
            Debug.Log("Gamesave Success!");
        }
        else
        {
            Debug.Log("Gamesave Fail!");
        }
    }

    void CloseMenu()
    {
        // Hides the whole menu and stops its Update; ShowHelpMenu only opens the help panel and
        // never closes it.
        this.gameObject.SetActive(false);
    }

    void ShowHelpMenu()
    {
        if (HelpMenu != null)
        {
            HelpMenu.SetActive(true);
        }
    }
}

/*
 * Watches the object tagged Player and runs a game-over sequence once it falls below y = −30. The
 * sequence shows the game-over view, switches cameras and, after two seconds, replaces the view
 * with the menu. It also resets the player's spawn point to the origin through
 * ThirdPersonMovement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameOverManager : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject GameOverCamera;
    public GameObject GameOverView;
    public GameObject SaveMenu;
    public GameObject player;
    public bool IsGameOver;
    // Start is called before the first frame update
    void Start()
    {
        // Get Player
        player = GameObject.FindWithTag("Player");
        IsGameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindWithTag("Player");

        // IsGameOver is never cleared in this component, so the sequence runs at most once for the
        // component's lifetime.
        if (!IsGameOver && player!=null && player.transform.position.y<-30f)
        {
            // Trigger The event 
            StartCoroutine(EventSequence());
            // The flag is set right after the coroutine starts, so the next frame's check fails
            // while the coroutine is still waiting.
            IsGameOver = true;
            // Bring player back, revert respsawn
            player = GameObject.FindWithTag("Player");
            var playerBehaviour = player.GetComponent<ThirdPersonMovement>();

            var resetVector = new Vector3(0.0f, 0.0f, 0.0f);
            playerBehaviour.SetSpawnPoint(resetVector);
        }
    }

    IEnumerator EventSequence()
    {
        GameOverView.SetActive(true);
        // GetMainMenu may replace SaveMenu with the GameUI child named "Mainmenu" before the
        // delayed activation. If no such child exists, the inspector-assigned object is the one
        // that gets shown.
        GetMainMenu();
        MainCamera.SetActive(false);
        GameOverCamera.SetActive(true);

        yield return new WaitForSeconds(2);
        SaveMenu.SetActive(true);
        GameOverView.SetActive(false);
    }

    void GetMainMenu()
    {
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        if (gameUI != null)
        {
            // The true argument makes inactive children searchable too, because a hidden menu
            // still has to be found.
            var mainMenus = gameUI.GetComponentsInChildren<Transform>(true);
            foreach (var menu in mainMenus)
            {
                if (menu.gameObject.name== "Mainmenu")
                {
                    SaveMenu= menu.gameObject;
                    return;
                }
            }
        }

        return;
    }
}

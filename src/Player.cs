/*
 * Networked player object that pairs each client request with a server-side handler and a
 * broadcast reply. Each [Command] method runs on the server, copies the synced id and name into a
 * PlayerData and hands it, with this player, to a new Utils. Each matching [ClientRpc] method runs
 * on the clients and raises a static event, so other scripts can react without holding a reference
 * to the player. The synced name and id are therefore the shared state every request reads. Start
 * keeps the first Player as Instance across scene loads and destroys any later one.
 */
using Mirror;
using UnityEngine;
using CommonUtils;
using gameProtobuf;
using System;

public class Player : NetworkBehaviour
{
    /// <summary>
    /// SyncVar fields are written on the server and copied to clients by Mirror, so the server-side
    /// commands below read the server's copy of these values.
    /// </summary>
    [SyncVar]
    public string playerName;
    [SyncVar]
    public string playerId;

    [SyncVar]
    public bool playerExists;
    /// <summary>
    /// Not a SyncVar, so Mirror does not copy it between server and clients; PopupUIManager reads
    /// its password list from here.
    /// </summary>
    public PlayerPackage playerPkg;

    public static Player Instance;

    // Mirror's weaver generates these setters of the [SyncVar] fields; with no weaver they stand
    // here and set the fields.
    public string NetworkplayerName { get { return playerName; } set { playerName = value; } }
    public string NetworkplayerId { get { return playerId; } set { playerId = value; } }
    public bool NetworkplayerExists { get { return playerExists; } set { playerExists = value; } }

    /// <summary>
    /// The events are static, so a subscriber hears every Player instance, and each handler
    /// receives the sending Player as its first argument.
    /// </summary>
    public static event Action<Player, string> OnMessage;
    public static event Action<Player, bool> OnCheck;
    public static event Action<Player, PlayerPackage> OnNewGameCreate;
    public static event Action<Player> OnLoadGame;
    public static event Action<Player, bool> OnSaveGame;

     #region Server RPC
     
     /// <summary>
     /// Called by Client
     /// </summary>
     [Command]
     public void CmdSend(string message)
     {
         // Empty or whitespace-only messages are dropped, and others are sent trimmed; for
         // example, "  hi " is broadcast to all clients as "hi".
         if(message.Trim() != "")
            RpcReceive(message.Trim());
     }
     #endregion

     #region Client RPC

     /// <summary>
     /// Called by Server
     /// </summary>
     [ClientRpc]
     public void RpcReceive(string message)
     {
        OnMessage?.Invoke(this, message);
     }
     #endregion

     #region Server RPC

     /// <summary>
     /// Called by Client
     /// </summary>
    [Command]
    public void CheckPlayerExists()
    {
        PlayerData playerData = new PlayerData{Id = this.playerId, Name = this.playerName};
        Utils utils = new Utils();
        utils.CheckPlayer(this, playerData);
    }
    #endregion

    #region Client RPC

    /// <summary>
    /// Called by Server
    /// </summary>
    [ClientRpc]
    public void CheckReceive(bool exists)
    {
        OnCheck?.Invoke(this, exists);
    }
    #endregion

    #region Server RPC

     /// <summary>
     /// Called by Client
     /// </summary>
    [Command]
    public void CreateNewGame()
    {
        PlayerData playerData = new PlayerData{Id = this.playerId, Name = this.playerName};
        Utils utils = new Utils();
        utils.NewGame(this, playerData);
    }
    #endregion

    #region Client RPC

    /// <summary>
    /// Called by Server
    /// </summary>
    [ClientRpc]
    public void CreateNewGameReceive(PlayerPackage pkg)
    {
        Debug.Log("CreateNewGameReceive");
        
        // The null checks only guard the debug logging, so the event below is raised even when pkg
        // is null.
        if(pkg != null){
            Debug.Log(pkg);
            Debug.Log(pkg.WorldItems);
            if(pkg.WorldItems != null){
                Debug.Log("playerPkg.WorldItems.List");
            }
        }
        OnNewGameCreate?.Invoke(this, pkg);
    }
    #endregion

    #region Server RPC

    /// <summary>
    /// Called by Client
    /// </summary>
   [Command]
   public void LoadGame()
   {
       PlayerData playerData = new PlayerData{Id = this.playerId, Name = this.playerName};

       Utils utils = new Utils();
       utils.LoadGame(this, playerData);
   }
   #endregion

   #region Client RPC

   /// <summary>
   /// Called by Server
   /// </summary>
   [ClientRpc]
   public void LoadGameReceive()
   {
        OnLoadGame?.Invoke(this);
   }
   #endregion

    #region Server RPC

    /// <summary>
    /// Called by Client
    /// </summary>
   [Command]
   public void SaveGame()
   {
        Utils utils = new Utils();
        utils.SaveGame(this);
   }
   #endregion

    #region Client RPC

    /// <summary>
    /// Called by Server
    /// </summary>
    [ClientRpc]
    public void SaveGameReceive(bool isSaved)
    {
        OnSaveGame?.Invoke(this, isSaved);
    }
    #endregion
    void Start()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            // Destroys the whole duplicate object, not only this component.
            Destroy(this.gameObject);
        }
    }
}

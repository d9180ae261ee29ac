/*
 * Connects the login flow to Mirror networking. SetHostname sets the address to connect to, and
 * the client sends its PlayerName and PlayerId in a CreatePlayerMessage as soon as it connects.
 * The server registers the handler at startup and, for each message, spawns a playerPrefab copy
 * carrying those values for that connection.
 */
using UnityEngine;
using Mirror;

public class LogonNetworkManager : NetworkManager
{
    public string PlayerName { get; set; }

    public string PlayerId { get; set; }

    public void SetHostname(string hostname)
    {
        networkAddress = hostname;
    }

    public struct CreatePlayerMessage : NetworkMessage
    {
        public string name;
        public string id;
    }

    public override void OnStartServer()
    {
        base.OnStartServer();
        NetworkServer.RegisterHandler<CreatePlayerMessage>(OnCreatePlayer);

        CommonUtils.Utils.GameLogicServer = CommonUtils.Utils.GetArg("LOGICSERVER");
    }

    public override void OnClientConnect(NetworkConnection conn)
    {
        base.OnClientConnect(conn);
        // PlayerName and PlayerId are read at connect time, so they have to be set before the
        // client connects.
        conn.Send<CreatePlayerMessage>(
            new CreatePlayerMessage()
            {
                name = PlayerName,
                id = PlayerId,
            });
    }

    void OnCreatePlayer(NetworkConnection connection, CreatePlayerMessage createPlayerMessage)
    {
        GameObject gameobject = Instantiate(playerPrefab);
        gameobject.GetComponent<Player>().NetworkplayerName = createPlayerMessage.name;
        gameobject.GetComponent<Player>().NetworkplayerId = createPlayerMessage.id;
        NetworkServer.AddPlayerForConnection(connection, gameobject);
        Debug.Log(createPlayerMessage.name);
        Debug.Log(createPlayerMessage.id);
    }

}

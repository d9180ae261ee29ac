/*
 * Sends protobuf-encoded player data to the game logic server as an HTTP POST and passes the
 * decoded reply back to a Player. Each public action serializes its input, builds a
 * QueryGameLogicServer iterator with an endpoint name and a callback, and runs that iterator as a
 * coroutine on the player. The reply body is decoded as a GameMsg. For new, load and save, the
 * callback decodes its Data bytes as a PlayerPackage, stores it on player.playerPkg, then notifies
 * the player. Encoding and decoding errors are logged and turned into null.
 */
using System;
using System.Collections;
using System.IO;
using ProtoBuf;
using UnityEngine;
using UnityEngine.Networking;
using gameProtobuf;


namespace CommonUtils
{
    public class Utils
    {
        /// <summary>
        /// Returns null both for null input and when serialization throws, so callers must test for
        /// null rather than catch.
        /// </summary>
        public static byte[] ProtoSerialize<T>(T inProto) where T : class
        {
            if (inProto == null)
                return null;
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    Serializer.Serialize(memoryStream, inProto);
                    return memoryStream.ToArray();
                }
            }
            catch
            {
                Debug.Log("Error in Serializing");
                return null;
            }
        }

        /// <summary>
        /// Returns the token after the first exact match of name; for example, args "-port 7777"
        /// with name "-port" give "7777". It returns null when name is absent or is the last token.
        /// </summary>
        public static string GetArg(string name)
        {
            var args = System.Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == name && args.Length > i + 1)
                {
                    return args[i + 1];
                }
            }
            return null;
        }

        /// <summary>
        /// A null array or malformed bytes give null instead of an exception.
        /// </summary>
        public static T ProtoDeserialize<T>(byte[] inData) where T : class
        {
            if (inData == null)
                return null;
            try
            {
                using (var memoryStream = new MemoryStream(inData))
                {
                    return Serializer.Deserialize<T>(memoryStream);
                }
            }
            catch
            {
                Debug.Log("Error in Deserializing");
                return null;
            }
        }

        /// <summary>
        /// The request URL is this base, then "/", then the query name, so "check-player" is posted
        /// to this base followed by "/check-player". The field is static and writable, so changing
        /// it affects every later request.
        /// </summary>
        public static string GameLogicServer = "https://server.gamelogic.example";

        /// <summary>
        /// Yields null while the request is in flight. The callback runs only on a successful
        /// result, and it receives a null msg if the body can't be decoded. On a failed request
        /// only the response code is logged and the callback never runs.
        /// </summary>
        public IEnumerator QueryGameLogicServer(Player player, string query, byte[] inData, Action<Player, GameMsg> callback = null)
        {
            string reqUrl = string.Format("{0}/{1}", GameLogicServer, query);
            Debug.Log(reqUrl);
            using (UnityWebRequest request = new UnityWebRequest(reqUrl, "POST"))
            {
                request.certificateHandler = new AcceptAllCertificatesSignedWithASpecificPublicKey();
                request.uploadHandler = new UploadHandlerRaw(inData);
                request.SetRequestHeader("Content-Type", "application/json");

                DownloadHandlerBuffer handler = new DownloadHandlerBuffer();
                request.downloadHandler = handler;
                var asyncreq = request.SendWebRequest();

                while (asyncreq.isDone == false)
                {
                    yield return null;
                }

                if (request.result == UnityWebRequest.Result.Success)
                {
                    GameMsg msg = ProtoDeserialize<GameMsg>(request.downloadHandler.data);
                    if (callback != null)
                        callback(player, msg);
                }
                else
                {
                    Debug.Log("SENT FAIL");
                    Debug.Log(request.responseCode);
                }
            }
        }

        public void CheckPlayer(Player player, PlayerData playerData)
        {
            Debug.Log("CheckPlayer");
            var msg = ProtoSerialize(playerData);
            var it = QueryGameLogicServer(player, "check-player", msg, CheckPlayerCallback);
            // The engine advances the request between frames, so the iterator runs as a coroutine
            // and this method returns at once; the callback runs in a later frame.
            player.StartCoroutine(it);
        }

        private void CheckPlayerCallback(Player player, GameMsg gameMsg)
        {
            Debug.Log(gameMsg?.Type);
            Debug.Log(gameMsg?.Status);
            // Reset first, so every reply other than EXISTS leaves the flag false.
            player.NetworkplayerExists = false;
            if (gameMsg != null && gameMsg.Status == GameStatus.EXISTS)
            {
                player.NetworkplayerExists = true;
                player.CheckReceive(true);
            }
            else
            {
                player.CheckReceive(false);
            }
        }

        public void NewGame(Player player, PlayerData playerData)
        {
            Debug.Log("NewGame");
            var msg = ProtoSerialize(playerData);
            var it = QueryGameLogicServer(player, "new-player", msg, NewGameCallback);
            player.StartCoroutine(it);
        }

        private void NewGameCallback(Player player, GameMsg gameMsg)
        {
            Debug.Log(gameMsg?.Type);
            Debug.Log(gameMsg?.Status);
            // The player is notified only on SUCCESS.
            if (gameMsg != null && gameMsg.Status == GameStatus.SUCCESS)
            {
                PlayerPackage pkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data);
                player.playerPkg = pkg;
                Debug.Log(player.playerPkg?.PlayerData.Name);
                player.CreateNewGameReceive(pkg);
            }
        }

        public void LoadGame(Player player, PlayerData playerData)
        {
            Debug.Log("LoadGame");
            var msg = ProtoSerialize(playerData);
            var it = QueryGameLogicServer(player, "load-game", msg, LoadGameCallback);
            player.StartCoroutine(it);
        }

        private void LoadGameCallback(Player player, GameMsg gameMsg)
        {
            if (gameMsg != null && gameMsg.Status == GameStatus.SUCCESS)
            {
                Debug.Log(gameMsg.Type);
                Debug.Log(gameMsg.Status);
                PlayerPackage pkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data);
                player.playerPkg = pkg;
                Debug.Log(player.playerPkg?.PlayerData.Name);
                player.LoadGameReceive();
            }
        }

        public void SaveGame(Player player)
        {
            Debug.Log("SaveGame");
            // Without a package there is nothing to save: no request is sent and SaveGameReceive
            // is not called.
            if (player.playerPkg == null)
            {
                return;
            }
            var playerPkg = ProtoSerialize(player.playerPkg);
            // Unlike the other actions, which post PlayerData bytes directly, saving wraps the
            // serialized package in a GameMsg of type PACKAGE.
            GameMsg gameMsg = new GameMsg
            {
                Status = GameStatus.SUCCESS,
                Type = GameMsg.GameType.PACKAGE,
                Data = playerPkg,
            };
            byte[] msg = ProtoSerialize(gameMsg);
            var it = QueryGameLogicServer(player, "save-game", msg, SaveGameCallback);
            player.StartCoroutine(it);
        }

        private void SaveGameCallback(Player player, GameMsg gameMsg)
        {
            if (gameMsg != null && gameMsg.Status == GameStatus.SUCCESS)
            {
                Debug.Log(gameMsg.Type);
                Debug.Log(gameMsg.Status);
                // The package the server returns replaces the local one.
                PlayerPackage pkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data);
                player.playerPkg = pkg;
                Debug.Log(player.playerPkg?.PlayerData.Name);
                player.SaveGameReceive(true);
            }
            else
            {
                // Reached on a non-SUCCESS status or an undecodable reply. A failed HTTP request
                // never gets here, so the player receives no SaveGameReceive call at all.
                player.SaveGameReceive(false);
            }
        }
    }
}

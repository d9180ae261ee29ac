/*
 * Stand-in for the game's logic server, which is not part of this project: an HttpListener on the
 * loopback URL given on the command line, answering the game's protobuf requests as the game's
 * CommonUtils.Utils sends them. Games are kept in memory, by player Id, while it runs.
 *   POST /check-player  PlayerData  -> GameMsg EXISTS when a game is kept for that Id, else FAIL
 *   POST /new-player    PlayerData  -> a new, kept PlayerPackage in Data, SUCCESS
 *   POST /load-game     PlayerData  -> the kept PlayerPackage in Data, SUCCESS; none -> FAIL, Err
 *   POST /save-game     GameMsg PACKAGE holding a PlayerPackage -> kept and returned, SUCCESS
 * A body that does not decode gets FAIL with Err.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading;
using ProtoBuf;
using gameProtobuf;

namespace GameLogicServer
{
    public static class Program
    {
        static readonly ConcurrentDictionary<string, PlayerPackage> games = new ConcurrentDictionary<string, PlayerPackage>();

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: GameLogicServer <url>, e.g. http://127.0.0.1:5080/");
                return;
            }
            Start(args[0]);
            Console.WriteLine("Game logic server listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening on url (ending in "/") and serves requests in the background.
        /// </summary>
        public static HttpListener Start(string url)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (var body = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(body);
                    GameMsg reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), body.ToArray());
                    Console.WriteLine(context.Request.Url.AbsolutePath + " -> " + reply.Status + " " + reply.Err);
                    var bytes = Encode(reply);
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.StatusCode = reply.Err == "unknown request" ? 404 : 200;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
        }

        static byte[] Encode<T>(T message)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, message);
                return stream.ToArray();
            }
        }

        static T Decode<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        static GameMsg Fail(string err) { return new GameMsg { Status = GameStatus.FAIL, Type = GameMsg.GameType.NONE, Err = err }; }

        static GameMsg Package(PlayerPackage pkg)
        {
            return new GameMsg { Status = GameStatus.SUCCESS, Type = GameMsg.GameType.PACKAGE, Data = Encode(pkg) };
        }

        internal static GameMsg Answer(string query, byte[] body)
        {
            try
            {
                switch (query)
                {
                    case "check-player":
                    {
                        var player = Decode<PlayerData>(body);
                        return games.ContainsKey(player.Id ?? "")
                            ? new GameMsg { Status = GameStatus.EXISTS, Type = GameMsg.GameType.PLAYER }
                            : Fail("no game for " + player.Id);
                    }
                    case "new-player":
                    {
                        var player = Decode<PlayerData>(body);
                        var pkg = new PlayerPackage
                        {
                            PlayerData = new PlayerData { Id = player.Id, Name = player.Name },
                            WorldItems = new WorldItems(),
                            Collections = new Collections(),
                        };
                        games[player.Id ?? ""] = pkg;
                        return Package(pkg);
                    }
                    case "load-game":
                    {
                        var player = Decode<PlayerData>(body);
                        return games.TryGetValue(player.Id ?? "", out var pkg) ? Package(pkg) : Fail("no game for " + player.Id);
                    }
                    case "save-game":
                    {
                        var msg = Decode<GameMsg>(body);
                        var pkg = msg.Type == GameMsg.GameType.PACKAGE && msg.Data != null ? Decode<PlayerPackage>(msg.Data) : null;
                        if (pkg?.PlayerData == null)
                            return Fail("no package to save");
                        games[pkg.PlayerData.Id ?? ""] = pkg;
                        return Package(pkg);
                    }
                    default:
                        return Fail("unknown request");
                }
            }
            catch (Exception e)
            {
                return Fail("undecodable request: " + e.Message);
            }
        }
    }
}

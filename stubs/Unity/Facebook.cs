/*
 * Stand-in for the Facebook SDK's sign-in, written for this project's scripts; no Facebook
 * service is reached. The user it logs in is the setting FB_USER, an environment variable
 * "id,first_name[,last_name[,email]]"; with none set a login is cancelled. Not Facebook's code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult { }

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    public class AccessToken
    {
        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions.ToList();
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }
    }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    public static class FB
    {
        public static string AppId { get { return Environment.GetEnvironmentVariable("FB_APP_ID") ?? "0"; } }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        static string[] User()
        {
            var setting = Environment.GetEnvironmentVariable("FB_USER");
            return string.IsNullOrWhiteSpace(setting) ? null : setting.Split(',');
        }

        /// <summary>
        /// The onHideUnity argument is never called, and onInitComplete runs at once. The real
        /// FB.Init calls onHideUnity when Facebook's own interface covers or uncovers the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// This has an empty body here. In the real SDK, ActivateApp logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var user = User();
            AccessToken.CurrentAccessToken = user == null ? null : new AccessToken(user[0], permissions ?? new string[0]);
            var result = new Result { AccessToken = AccessToken.CurrentAccessToken };
            result.RawResult = user == null ? "{\"cancelled\":true}" : JsonSerializer.Serialize(new { user_id = user[0] });
            callback?.Invoke(result);
        }

        /// <summary>
        /// Answers "/me?fields=..." with those fields of the logged-in user as JSON.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            // The method argument is ignored, and only the /me path is answered. The real FB.API
            // sends the query with the given HTTP method to the Graph API.
            var result = new Result();
            var user = User();
            var parts = query.Split('?');
            if (!IsLoggedIn || user == null)
                result.Error = "An active access token must be used to query information about the current user.";
            else if (parts[0] != "/me")
                result.Error = "Unknown path components: " + parts[0];
            else
            {
                string[] names = { "id", "first_name", "last_name", "email" };
                var fields = parts.Length > 1 && parts[1].StartsWith("fields=") ? parts[1].Substring(7).Split(',') : new[] { "id" };
                var answer = new Dictionary<string, string>();
                foreach (var field in fields)
                {
                    int i = Array.IndexOf(names, field);
                    if (i >= 0 && i < user.Length)
                        answer[field] = user[i];
                }
                result.RawResult = JsonSerializer.Serialize(answer);
            }
            callback?.Invoke(result);
        }

        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }
    }
}

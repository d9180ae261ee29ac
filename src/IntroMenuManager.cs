/*
 * Runs the Facebook login on the intro screen and passes the resulting identity to the network
 * layer. Awake initializes the SDK and wires the login button, except on WebGL. A successful login
 * makes the logo opaque and queries the Graph API for the user's profile. GetUserInfo then
 * deserializes the JSON into FacebookUser, sets the id and first name on LogonNetworkManager, and
 * calls StartClient. The status string records the latest outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;
using gameProtobuf;
using Mirror;

public class IntroMenuManager : MonoBehaviour
{
    public GameObject FbLogo;
    public GameObject NetworkManager;
    private GameObject currentScreen;
    private string status = "Ready";
    
    // Network base manager - client state
    private  LogonNetworkManager  logonManager;
    // UI
    public Button LoginBtn;

    private void Awake()
    {
        // PC(win, ios, android)
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            // On WebGL this return also skips the button listener below, so the login button does
            // nothing there.
            return;
        }

        if (!FB.IsInitialized)
        {
            // Initialization completes asynchronously through InitCallback. OnHideUnity is called
            // when the SDK's overlay hides or shows the game.
            FB.Init(InitCallback, OnHideUnity);
            status = "FB.Init() called with " + FB.AppId;
        }
        else
        {
            FB.ActivateApp();
        }
        
        // Add Button Listeners
        LoginBtn.onClick.AddListener(()=>{CallFBLogin();});
    }

    

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A timeScale of 0 freezes physics and scaled time while the game is hidden, and 1
            // restores normal speed.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void CallFBLogin()
    {
        Debug.Log("CallFBLogin");
        // Facebook Login 
        List<string> perms = new List<string>(){"public_profile", "email"};
        // AuthCallback decides success from FB.IsLoggedIn rather than from its result argument.
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log(aToken.UserId);
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            
            //Change fb color
            if (FbLogo != null)
            {
                var logo_image = FbLogo.GetComponent<Image>();
                var color = logo_image.color;
                // Only the alpha changes, to fully opaque, which marks the logged-in state and
                // leaves the RGB values as they were.
                color.a = 1f;
                logo_image.color = color;
            }

            Debug.Log("AuthCallback");
            // The requested field names match the FacebookUser fields, because deserialization
            // matches them by name.
            FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, GetUserInfo);
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    private void GetUserInfo(IGraphResult result)
    {
        
        // Checks run in order: error first, then login state, and only then parsing.
        if (result.Error != null)
        {
            status = "Error Response:\n" + result.Error;
            Debug.Log(status);
        }
        else if (!FB.IsLoggedIn)
        {
            status = "Login cancelled by Player";
        }
        else
        {
            // Deserialize response 
            var user = JsonConvert.DeserializeObject<FacebookUser>(result.RawResult);

            // Find Client Network Manager 
            logonManager = NetworkManager.GetComponent<LogonNetworkManager>();
            
            
            // The client starts only if the component is found, and PlayerId and PlayerName are
            // set before StartClient is called.
            if (logonManager != null)
            {
                
                logonManager.PlayerId = user.id;
                logonManager.PlayerName = user.first_name;
                logonManager.StartClient();
                
            }
        }
    }

    /// <summary>
    /// Json.NET fills these fields by matching JSON keys to field names, and keys that are absent
    /// leave the field null. last_name and email are read but not used in this class.
    /// </summary>
    class FacebookUser
    {
        public string id;
        public string first_name;
        public string last_name;
        public string email;
    }
}

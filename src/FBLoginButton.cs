using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;
using gameProtobuf;
using Mirror;

public class FBLoginButton : MonoBehaviour
{
    private string LastResponse;
    public GameObject FbLogo;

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
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void CallFBLogin()
    {
        Debug.Log("Changing Color");
        
        //Change fb color
        if (FbLogo != null)
        {
            var logo_image = FbLogo.GetComponent<Image>();
            var color = logo_image.color;
            color.a = 1f;
            logo_image.color = color;
        }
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
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }
}

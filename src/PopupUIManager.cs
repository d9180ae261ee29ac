/*
 * Pop-up that lets the local player pick one of their saved passwords from a dropdown and unlocks
 * a computer when the choice matches the item's password. Start wires the exit and submit buttons
 * and fills the dropdown. The options come from the Player found by the "NetworkPlayer" tag, so if
 * that object does not exist when Start runs, the list stays empty. Submitting compares the chosen
 * option's text with the item's dialog entry keyed "password" and calls computerUIManager.Unlock
 * on a match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using gameProtobuf;

/*
    To display pop-up dialog
*/
public class PopupUIManager : MonoBehaviour
{

    public Button ExitBtn;
    public Button SubmitBtn;
    public gameProtobuf.WorldItem gameItem;

    public ComputerUIManager computerUIManager;
	public Dropdown dropDown;
    public Player player;

    private List<Dropdown.OptionData> dropDownList = new List<Dropdown.OptionData>();

    // Start is called before the first frame update
    void Start()
    {
        ExitBtn.onClick.AddListener(delegate { CloseMenu(); });
        SubmitBtn.onClick.AddListener(delegate { CheckAnswer(); });
        SetContent(gameItem);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SetContent(gameProtobuf.WorldItem target)
    {
        gameItem = target;

        GetNetworkPlayer();

        if (player != null)
        {
            foreach (string pwd in player.playerPkg.PlayerData.PasswordManager)
            {
                Dropdown.OptionData dropDownOption = new Dropdown.OptionData();
                dropDownOption.text = pwd;
                dropDownList.Add(dropDownOption);
            }

            foreach (Dropdown.OptionData op in dropDownList)
            {
                dropDown.options.Add(op);
                
            }
        }
    }

    void GetNetworkPlayer()
    {
        GameObject NetworkPlayerObj = GameObject.FindGameObjectWithTag("NetworkPlayer");
        if (NetworkPlayerObj != null)
        {
            player = NetworkPlayerObj.GetComponent<Player>();
        }
    }

    void CheckAnswer()
    {
        int selectedOption = dropDown.value;
        // The loop stops at the first match, so Unlock runs at most once per submit; a wrong
        // choice leaves the popup open and gives no feedback.
        foreach (DialogMap map in gameItem.Dialog)
        {
            // password
            if (map.Key == "password" &&dropDown.options[selectedOption].text == map.Value) {
                computerUIManager.Unlock();
                return;
            };
        }
    }

    void CloseMenu()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Shows one email to the player and grades whether the player correctly judges it as malicious.
 * Start wires the buttons, hides the result label and builds a built-in WorldItem that is flagged
 * malicious and has keyed dialog entries. SetContent copies each known key into its text field.
 * CheckAnswer compares the button's claim with the same gameItem and reveals a coloured pass or
 * fail label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using gameProtobuf;

public class EmailUIManager : MonoBehaviour
{
    public Button ExitBtn;
    public Button IgnoreBtn;
    public Button ReportBtn;

    public Text FromText;
    public Text BodyText;
    public Text SubjectText;
    public Text LinkText;
    public Text PopupText1;
    public Text PopupText2 ;
    public gameProtobuf.WorldItem gameItem;
    private string pass = "[PASS]";
    private string fail = "[FAIL]";
    public Text ResultContent;

    // Start is called before the first frame update
    void Start()
    {
        ExitBtn.onClick.AddListener(() => { CloseMenu(); });

        // The result label stays hidden until the first answer, and CheckAnswer is what shows it.
        ResultContent.gameObject.SetActive(false);

        // Ignore claims the email is not malicious and Report claims it is, so with this sample
        // item Report gives pass and Ignore gives fail.
        IgnoreBtn.onClick.AddListener(() => { CheckAnswer(false); });

        ReportBtn.onClick.AddListener(() => { CheckAnswer(true); });

        gameItem = new gameProtobuf.WorldItem
        {
            IsMalicious = true
        };
        gameItem.Dialog.Add(new DialogMap {Key="from",Value="Jordan Blake"});
        gameItem.Dialog.Add(new DialogMap {Key="subject",Value="Test Subject"});
        gameItem.Dialog.Add(new DialogMap {Key="body",Value="Test Body"});
        gameItem.Dialog.Add(new DialogMap {Key="link",Value="Follow!"});
        gameItem.Dialog.Add(new DialogMap {Key="popup2",Value="malicousaf.example"});
        gameItem.Dialog.Add(new DialogMap {Key="popup1",Value="jordan.blake@mail.example"});

        SetContent(gameItem);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void SetContent(gameProtobuf.WorldItem target)
    {
        // The item is stored so that CheckAnswer grades against the email currently on screen.
        gameItem = target;
        // Keys must match exactly, and unknown keys are ignored. A key that appears twice keeps
        // its later value, and a missing key leaves that field's previous text.
        foreach (var dict in target.Dialog)
        {
            if (dict.Key == "from")
            {
                FromText.text = "From:" + dict.Value;
            }

            if (dict.Key == "subject")
            {
                SubjectText.text = "Subject:" + dict.Value;
            }

            if (dict.Key == "body")
            {
                BodyText.text = dict.Value;
            }

            if (dict.Key == "link")
            {
                LinkText.text = dict.Value;
            }
            if (dict.Key == "popup1")
            {
                PopupText1.text = dict.Value;
            }
            if (dict.Key == "popup2")
            {
                PopupText2.text = dict.Value;
            }
        }
    }


    private void CheckAnswer(bool isMalicious)
    {
        // With no item set, an answer changes nothing visible.
        if (gameItem!=null)
        {
            if (gameItem.IsMalicious == isMalicious)
            {
                ResultContent.text = pass;
                ResultContent.color = new Color32(51,241,150,255);
                
            }
            else
            {
                ResultContent.text = fail;
                ResultContent.color = new Color32(255,148,0,255);
                
            }
            // Once shown, the label stays visible, and each further answer only overwrites its
            // text and colour.
            ResultContent.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// This only hides the panel and keeps the listeners, so re-enabling it shows the same email
    /// again.
    /// </summary>
    void CloseMenu()
    {
        gameObject.SetActive(false);
    }
    
}

/*
 * Zone that lets the player open a fixed security question. Entering the trigger shows the
 * player's emote and arms the zone; pressing Return while it is armed loads the question into the
 * shared QuestionBox and opens it. Start finds the box as the "QuestionBox" child of the object
 * tagged "GameUI" and builds the question in code.
 */
using UnityEngine;
using gameProtobuf;

public class QuestionTrigger : MonoBehaviour
{
    public QuestionBoxManager questionManager;
    public PlayerDialogManager playerDialogManager;
    public bool inTrigger;
    public GameObject questionBox;
    public Question questionProtobuf;

    void Start()
    {
        GameObject gameUI = GameObject.FindWithTag("GameUI");
        // If the UI or the box is missing, Start returns before questionManager and
        // questionProtobuf are set.
        if (gameUI == null)
        {
            return;
        }
        UnityEngine.Transform questionBoxTransform = gameUI.transform.Find("QuestionBox");
        if (questionBoxTransform == null)
        {
            return;
        }
        questionBox = questionBoxTransform.gameObject;

        questionManager = questionBox.GetComponent<QuestionBoxManager>();
        
        questionProtobuf = new Question();

        questionProtobuf.Dialog = "If someone tries to walk in behind you at a secured entrance and the person does not have a badge, you should _______. (https://wiki.example/Global_Security/Secure_Storage/#how-can-i-minimize-theft)";
        questionProtobuf.Choices.Add("Contact my manager");
        questionProtobuf.Choices.Add("Ignore it, someone will eventually find out");
        questionProtobuf.Choices.Add("Contact Security");
        questionProtobuf.Choices.Add("Invite them to an FB Event");
        // "C" makes the third choice the correct one in QuestionBoxManager.
        questionProtobuf.Answer = "C";
    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger && Input.GetKeyUp(KeyCode.Return))
        {
            questionManager.SetContent(questionProtobuf);
            questionManager.OpenMenu();
            // The zone is disarmed after one press, so opening the question again needs the player
            // to leave and re-enter the trigger.
            inTrigger = false;
        }
    }

    private void OnTriggerEnter(Collider other) 
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }

}

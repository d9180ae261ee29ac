/*
 * Multiple-choice dialog that shows a Question, maps its answer string to a button index and
 * reports pass or fail when a button is clicked. SetContent fills in the question text and
 * choices, works out answerIndex and hides any earlier result; OpenMenu then shows the box. Start
 * wires four buttons to CheckAnswer(0) through CheckAnswer(3) and then hides the box, so the scene
 * needs at least four buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using gameProtobuf;

/*
    To display q&a dialog
*/
public class QuestionBoxManager : MonoBehaviour
{
    public Button ExitBtn;
    public Text QuestionContent;
    public Button[] AllButtons;
    public Text[] AllAnswers;
    public Text ResultContent;

    public Question questionProtobuf;
    string pass = "[PASS]";
    string fail = "[FAIL]";
    public int answerIndex;

    // Start is called before the first frame update
    void Start()
    {
        ExitBtn.onClick.AddListener(delegate { CloseMenu(); });

        ResultContent.gameObject.SetActive(false);

        AllButtons[0].onClick.AddListener(delegate { CheckAnswer(0); });
        AllButtons[1].onClick.AddListener(delegate { CheckAnswer(1); });
        AllButtons[2].onClick.AddListener(delegate { CheckAnswer(2); });
        AllButtons[3].onClick.AddListener(delegate { CheckAnswer(3); });
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetContent(Question content)
    {
        questionProtobuf = content;
        QuestionContent.text = questionProtobuf.Dialog;
        int i = 0;
        foreach (string choice in questionProtobuf.Choices)
        {
            // Choices beyond the number of answer texts are skipped, and answer texts beyond the
            // number of choices keep whatever they showed before.
            if (i < AllAnswers.Length)
            {
                AllAnswers[i].text = choice;
            }
            i++;
        }

        // True/False answers use buttons 0 and 1, and the letters A to D map to 0 to 3; for
        // example, Answer "C" gives 2, so only the third button passes. Any other string leaves
        // answerIndex as it was.
        switch(questionProtobuf.Answer)
        {
            case "True":
            case "true":
                answerIndex = 0;
                break;
            case "False":
            case "false":
                answerIndex = 1;
                break;
            case "A":
                answerIndex = 0;
                break;
            case "B":
                answerIndex = 1;
                break;
            case "C":
                answerIndex = 2;
                break;
            case "D":
                answerIndex = 3;
                break;
        }

        ResultContent.gameObject.SetActive(false);
    }

    public void CheckAnswer(int index)
    {
        Debug.Log("Answer Index: " + index);

        if (answerIndex == index)
        {
            ResultContent.text = pass;
            ResultContent.color = new Color32(51, 241, 150, 255);
        }    
        else
        {
            ResultContent.text = fail;
            ResultContent.color = new Color32(255, 148, 0, 255);
        }

        ResultContent.gameObject.SetActive(true);
    }

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    void CloseMenu()
    {
        gameObject.SetActive(false);
    }
}

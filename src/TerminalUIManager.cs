/*
 * Runs a cipher puzzle panel: the entry keyed cipher is shown in BodyText, the player types a
 * guess into InputText, and the report button marks it pass or fail against the stored plaintext
 * entry. Start wires both buttons and builds its own WorldItem with the two dialog entries before
 * passing it to SetContent.
 */
using UnityEngine;
using UnityEngine.UI;

public class TerminalUIManager : MonoBehaviour
{
    private string pass = "[PASS]";
    private string fail = "[FAIL]";

    public gameProtobuf.WorldItem gameItem;

    public Text ResultContent;
    public Button ExitBtn, ReportBtn;
    public Text BodyText;
    public InputField InputText;

    private string plainText;

    // Start is called before the first frame update
    void Start()
    {
        ExitBtn.onClick.AddListener(
            () => {
                CloseMenu();
            });

        ResultContent.gameObject.SetActive(false);
        ReportBtn.onClick.AddListener(
            () => {
                CheckAnswer();
            });

        // The field is replaced with an item built here, so a value set on gameItem beforehand is
        // not kept.
        gameItem = new gameProtobuf.WorldItem();

        gameItem.Dialog.Add(new gameProtobuf.DialogMap()
        {
            Key = "cipher",
            Value = "epqlcdhik ar cei hirc odfce du cei wipk",
        });
        gameItem.Dialog.Add(new gameProtobuf.DialogMap()
        {
            Key = "plaintext",
            Value = "hacktober is the best month of the year",
        });
        SetContent(gameItem);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetContent(gameProtobuf.WorldItem target) {
        gameItem = target;
        foreach (var dialog in target.Dialog)
        {
            if (dialog.Key == "cipher") {
                BodyText.text = dialog.Value;
            }

            if (dialog.Key == "plaintext") {
                // Lowercased here, and the input is lowercased in CheckAnswer, so the comparison
                // ignores case but not spaces or punctuation.
                plainText = dialog.Value.ToLower();
            }
        }
    }

    void CheckAnswer() {
        if (gameItem != null) {
            if (InputText.text.ToLower() == plainText)
            {
                ResultContent.text = pass;
                ResultContent.color = new Color32(51, 241, 150, 255);
            } else
            {
                ResultContent.text = fail;
                ResultContent.color = new Color32(255, 148, 0, 255);
            }

            // The result stays visible until CloseMenu hides it.
            ResultContent.gameObject.SetActive(true);
        }
    }

    void CloseMenu() {
        // Hides the panel and resets the result and input, so the next opening starts blank.
        gameObject.SetActive(false);
        ResultContent.gameObject.SetActive(false);
        InputText.Select();
        InputText.text = "";
    }
}

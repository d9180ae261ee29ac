/*
 * Shows text in a dialog panel one page at a time. SetDialogContent splits the string into pages
 * of about sizeOfText characters and shows the first. Next moves forward a page and is hidden on
 * the last page. Exit only hides the panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    public int sizeOfText = 10;
    public GameObject DialogMenu;
    public Text textDisplay;

    public Button NextBtn;
    public Button ExitBtn;

    string[] dialogContent;

    int currentIndex;

    // Start is called before the first frame update
    void Start()
    {
        ExitBtn.onClick.AddListener(() => { CloseDialogMenu(); });
        NextBtn.onClick.AddListener(() => { ShowNextPage(); });

        DialogMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OpenDialogMenu()
    {
        if(DialogMenu != null)
        {
            DialogMenu.SetActive(true);
        }
    }

    public void CloseDialogMenu()
    {
        if (DialogMenu != null)
        {
            DialogMenu.SetActive(false);
        }
    }

    public void ShowNextPage()
    {
        // dialogContent is null until SetDialogContent has run.
        currentIndex++;

        if (currentIndex < dialogContent.Length)
        {
            showCurrentDialog();
        }
    }

    public void SetDialogContent(string content)
    {
        dialogContent = Wrap(content, sizeOfText);

        if (dialogContent.Length != 0)
        {
            // For empty text, the index keeps its old value. showCurrentDialog then shows nothing,
            // because no index passes the check on a zero-length array.
            currentIndex = 0;
        }

        showCurrentDialog();
    }

    public static string[] Wrap(string text, int max)
    {
        int charCount = 0;
        // Each word adds its length plus one to charCount. If that would reach max from the
        // current column, charCount first jumps to the next multiple of max. The page key is
        // charCount / max. With max 10, "hello big world" gives hello 6 (page 0), big 6+4+4=14
        // (page 1) and world 14+6+6=26 (page 2).
        return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .GroupBy(w => (charCount += ((charCount % max) + w.Length + 1 >= max
                               ? max - (charCount % max) : 0) + w.Length + 1) / max)
                .Select(g => string.Join(" ", g.ToArray())).ToArray();
    }

    public void showCurrentDialog()
    {
        if (currentIndex < dialogContent.Length)
        {
            textDisplay.text = dialogContent[currentIndex];

            if (currentIndex == (dialogContent.Length - 1)){
                NextBtn.gameObject.SetActive(false);
            }
            else{
                NextBtn.gameObject.SetActive(true);
            }
        }
    }

}

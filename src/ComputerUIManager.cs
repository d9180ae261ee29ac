/*
 * Drives the desk computer screen. Button clicks open the email or terminal menu only while the
 * screen is unlocked, and the popup menu never opens through OpenMenu. Exit hides the screen and
 * switches from the virtual camera back to the tagged player camera. Start wires the buttons,
 * locks, finds the player camera, then hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComputerUIManager : MonoBehaviour
{
    public GameObject EmailMenu;
    public GameObject TerminalMenu;
    public GameObject PopupMenu;

    public Button EmailOpenBtn;
    public Button TerminalOpenBtn;
    public Button PopupOpenBtn;

    public Button ExitBtn;

    public bool IsLocked;
    public GameObject VirtualCamera;
    public GameObject MainCamera;


    // Start is called before the first frame update
    void Start()
    {
        EmailOpenBtn.onClick.AddListener(() => { OpenMenu(EmailMenu); });
        TerminalOpenBtn.onClick.AddListener(() => { OpenMenu(TerminalMenu); });
        PopupOpenBtn.onClick.AddListener(() => { OpenMenu(PopupMenu); });

        ExitBtn.onClick.AddListener(() => { CloseMenu(); });

        IsLocked = true;

        MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");

        // Start runs only once, so later reactivations keep the current lock state and the
        // listeners added above.
        this.gameObject.SetActive(false);
        EmailMenu.SetActive(false);
        TerminalMenu.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void CloseMenu()
    {
        this.gameObject.SetActive(false);
        resetMainCamera();
    }

    public void resetMainCamera()
    {
        VirtualCamera.SetActive(false);
        MainCamera.SetActive(true);
    }

    private void OpenMenu(GameObject target)
    {
        
        // While locked, no menu opens. PopupMenu is excluded even when unlocked.
        if (!IsLocked && target != PopupMenu)
        {
            target.SetActive(true);
        }
    }

    public void Lock()
    {
        IsLocked = true;
    }

    public void Unlock()
    {
        IsLocked = false;
    }

}

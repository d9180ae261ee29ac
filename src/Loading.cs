/*
 * Fills a loading bar from empty to full, starting 0.2 seconds after Start, then shows the main
 * screen and deactivates this loader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image loadingFill;

    public GameObject MainScreen;
    // Start is called before the first frame update
    void Start()
    {
        loadingFill.fillAmount = 0;
        Invoke("Delay", 0.2f);
    }

    private void Delay()
    {
        StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        while (loadingFill.fillAmount < 1)
        {
            // At 0.005 per frame the bar needs about 200 frames to fill.
            loadingFill.fillAmount += 0.005f;
            yield return null;
        }
        StartGame();
        yield return 0;
    }

    private void StartGame()
    {
        MainScreen.SetActive(true);
        this.gameObject.SetActive(false);
    }

}

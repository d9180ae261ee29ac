/*
 * On each enable, takes the bar's current fill as the target, empties the bar, and after 0.2
 * seconds regrows it by 0.02 per frame until it reaches that target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FillImageAnim : MonoBehaviour
{
    [SerializeField]
    private Image loadingFill;

    [SerializeField]
    [Range(0, 0.9f)]
    public float defaultFill;

    private void OnEnable()
    {
        if (loadingFill == null)
        {
            loadingFill = this.transform.GetChild(0).GetComponent<Image>();
        }
        // The target comes from the fill set on the Image, so any Inspector value of defaultFill
        // is overwritten.
        defaultFill = loadingFill.fillAmount;
        loadingFill.fillAmount = 0;
        Invoke("Delay", 0.2f);
    }

    private void OnDisable()
    {
        // A fill cut short by disabling would be read as the target on the next enable.
        loadingFill.fillAmount = defaultFill;
    }

    private void Delay()
    {
        StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        while (loadingFill.fillAmount < defaultFill)
        {
            loadingFill.fillAmount += 0.02f;
            yield return null;
        }
        yield return 0;
    }

}

/*
 * Hides each hint object in hints, then records in PlayerPrefs that the menu tutorial is done.
 */
using UnityEngine;

public class Sniper3DMenuTutorialManager : MonoBehaviour
{
    public GameObject[] hints;

    public void DisableAll()
    {
        foreach (GameObject hint in hints)
            hint.SetActive(false);
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
    }
}

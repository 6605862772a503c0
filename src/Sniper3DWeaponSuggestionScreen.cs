/*
 * Shows the suggestion screen by activating its own game object.
 */
using UnityEngine;

public class Sniper3DWeaponSuggestionScreen : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}

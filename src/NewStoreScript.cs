/*
 * Store screen handlers. ChangeGun activates only the model at the given index and deactivates the
 * rest, the in-app panel slides to position 0 or 1, and the gun-shop button hands off to MainMenu.
 */
using UnityEngine;

public class NewStoreScript : MonoBehaviour
{
    public GameObject[] gunModels;
    public AnimateTweenUsingPositionArray inAppPanel;

    public void ChangeGun(int gun)
    {
        for (int i = 0; i < gunModels.Length; i++)
            gunModels[i].SetActive(i == gun);
    }

    public void ShowInAppPanel(bool show)
    {
        inAppPanel.MoveToPostion(show ? 0 : 1, false, 0f);
    }

    public void ToGunShop()
    {
        FindObjectOfType<MainMenu>().OnStoreButtonPressed();
    }
}

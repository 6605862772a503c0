/*
 * Button handlers for the purchase screen. Back clears the menu's IAP flag and slides the screen
 * to position 1, and the other two start the pack purchases.
 */
using UnityEngine;

public class IAPScreenManager : MonoBehaviour
{
    public void onBACK()
    {
        FindObjectOfType<MainMenu>().isIAPView = false;
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0f);
    }

    public void onDirectCash()
    {
        InAppHandler.Purchase_Cash();
    }

    public void onDirectCoins()
    {
        InAppHandler.Purchase_Coins();
    }
}

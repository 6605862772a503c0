/*
 * Shows a message with a retry button. The retry action is stored, and pressing retry hides the
 * screen first and then calls it.
 */
using System;
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{
    public TextMesh messageText;
    Action retryAction;

    public void ShowErrorScreen(string message, Action retry)
    {
        messageText.text = message;
        retryAction = retry;
        gameObject.SetActive(true);
    }

    void OnRetryPressed()
    {
        gameObject.SetActive(false);
        retryAction();
    }
}

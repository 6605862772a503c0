using UnityEngine;

/// <summary>
/// Sits on the object tagged "UpsightManager".
/// </summary>
public class UpsightAdmanager : MonoBehaviour
{
    public void SendContentRequest(string placement)
    {
        Upsight.sendContentRequest(placement);
    }
}

/*
 * Mission-list handlers. Selecting a level records it and loads its data for the current episode
 * into LMC. Scrolling moves the list left by the selected level times the spacing: level 3 at
 * spacing 2 gives x = -6.
 */
using UnityEngine;

public class Sniper3DLevelManager : MonoBehaviour
{
    public GameObject lockedLevelNotice;
    public Transform levelList;
    public float levelButtonSpacing = 2f;

    // Sent by the mission buttons.
    public void LevelSelected(int level)
    {
        Constants.Selected_Level = level;
        Methods.loadAndGetLevelData(Constants.CURRENT_EPISODE, level);
    }

    public void AvoidLockedLevelShow()
    {
        lockedLevelNotice.SetActive(false);
    }

    public void ScrollToCurrent()
    {
        levelList.localPosition = new Vector3(-Constants.Selected_Level * levelButtonSpacing, 0, 0);
    }
}

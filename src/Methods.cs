/*
 * Static helpers. Sound and music play only when their flags are on, level data is loaded into
 * LMC, pausing means a zero time scale, and the random range includes max.
 */
using UnityEngine;

public class Methods
{
    public static bool isSoundEnabled;
    public static bool isMusicEnabled;

    public static void playSound(AudioSource source)
    {
        if (isSoundEnabled)
            source.Play();
    }

    public static void playMusic(AudioSource source)
    {
        if (isMusicEnabled)
            source.Play();
    }

    public static void stopMusic(AudioSource source)
    {
        // Stopping ignores the music flag, so music stops whether the flag is on or off.
        source.Stop();
    }

    // Makes the level the current one and returns it.
    public static LevelData loadAndGetLevelData(int episode, int level)
    {
        LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(episode, level);
        return LMC.currentLevelData;
    }

    public static bool isPaused()
    {
        return Time.timeScale == 0;
    }

    // Both ends are included.
    public static int getRandomNumber(int min, int max)
    {
        // Random.Range with ints excludes its upper bound, hence the max + 1: getRandomNumber(1,
        // 3) gives 1, 2 or 3.
        return Random.Range(min, max + 1);
    }
}

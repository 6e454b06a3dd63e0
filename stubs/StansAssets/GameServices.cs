// Stand-in for Stan's Assets' Ultimate Mobile game services (not their code): there are no achievements
// service or players here, so each unlock and increment is written to the log and kept for the run. Unlocking
// an achievement that is already unlocked changes nothing and is not logged again (the game asks every frame
// while the condition holds).
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
    readonly HashSet<string> mUnlocked = new HashSet<string>();
    readonly Dictionary<string, float> mProgress = new Dictionary<string, float>();

    public void UnlockAchievement(string id)
    {
        if (mUnlocked.Add(id)) Debug.Log("Game services: achievement " + id + " unlocked");
    }

    public void IncrementAchievement(string id, float steps)
    {
        mProgress.TryGetValue(id, out float total);
        mProgress[id] = total += steps;
        Debug.Log("Game services: achievement " + id + " incremented by " + steps + " (" + total + " in this run)");
    }
}

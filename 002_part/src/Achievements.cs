using UnityEngine;

/// <summary>
/// Reports achievement progress to the platform's social service.
/// </summary>
public static class Achievements
{
    public static void ReportAchievement(string iosId, string androidId, double progress)
    {
#if UNITY_ANDROID
        string id = androidId;
#else
        string id = iosId;
#endif
        Social.ReportProgress(id, progress, success => { });
    }
}

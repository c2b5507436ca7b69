using UnityEngine;

/// <summary>
/// The help tutorial; while it shows, the run neither scores nor ends.
/// </summary>
public class HelpTutorial : MonoBehaviour
{
    public static bool isShowingHelp;
}

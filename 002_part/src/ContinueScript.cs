using UnityEngine;

/// <summary>
/// The offer to spend a life and continue the run after a bird was hit.
/// </summary>
public class ContinueScript : MonoBehaviour
{
    public static bool hasRevived;

    public GameObject player;

    public void ShowWindow()
    {
        gameObject.SetActive(true);
        GUIScript.ShowGUIs(false, false);
    }

    // Continue button
    void Revive()
    {
        GUIScript.msSingleton.No_Of_Lives--;
        GUIScript.UpdateNumbers();
        hasRevived = true;
        gameObject.SetActive(false);
        GUIScript.ShowGUIs(true, false);
        player.SendMessage("ResetEvent");
    }

    // Give up button
    void GiveUp()
    {
        gameObject.SetActive(false);
        player.GetComponent<ControlPlayer>().LostPrefab.SetActive(true);
        GUIScript.ShowGUIs(false, true);
        player.SendMessage("DestroyCollider");
    }
}

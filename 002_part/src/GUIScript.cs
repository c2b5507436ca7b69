using UnityEngine;

/// <summary>
/// Shows the power-up counts and switches between the in-game and the lost GUI.
/// </summary>
public class GUIScript : MonoBehaviour
{
    public static GUIScript msSingleton;

    public int No_Of_Bullets;
    public int No_Of_Lives;
    public int No_Of_Magnets;
    public int No_Of_Shields;

    public TextMesh numbersText;
    public GameObject inGameGUI;
    public GameObject lostGUI;

    void Awake()
    {
        msSingleton = this;
        UpdateNumbers();
    }

    public static void UpdateNumbers()
    {
        msSingleton.numbersText.text = "Bullets " + msSingleton.No_Of_Bullets + " Lives " + msSingleton.No_Of_Lives +
            " Magnets " + msSingleton.No_Of_Magnets + " Shields " + msSingleton.No_Of_Shields;
    }

    public static void ShowGUIs(bool inGame, bool lost)
    {
        msSingleton.inGameGUI.SetActive(inGame);
        msSingleton.lostGUI.SetActive(lost);
    }
}

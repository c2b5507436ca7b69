using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns pattern prefabs in order, easy, then moderate, then difficult, then picks at random from
/// all of them.
/// </summary>
public class GeneratePatterns : MonoBehaviour
{
    /// <summary>
    /// Collection of GameObject IDs
    /// </summary>
    private ArrayList EasyPatternsList;

    #region Member Variables
    /// <summary>
    /// All easy game object IDs to be attached from Editor
    /// </summary>
    public GameObject[] EasyPatternNumbers;

    /// <summary>
    /// All difficult game object IDs to be attached from Editor
    /// </summary>
    public GameObject[] DifficultPatternNumbers;

    /// <summary>
    /// All moderate game object IDs to be attached from Editor
    /// </summary>
    public GameObject[] ModeratePatternNumbers;

    /// <summary>
    /// Generated array object ID
    /// </summary>
    public GameObject[] currentPatterns;

    /// <summary>
    /// Collection of all patterns
    /// </summary>
    public GameObject[] allPatterns;

    private int patternIndex = 0;

    /// <summary>
    /// last pattern, to track the distance of the last GO from Camera
    /// </summary>
    private GameObject lastPattern;

    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start()
    {
        patternIndex = 0;
        // The set arrays themselves, so the Equals checks in PickaSetOfPattern can match them.
        currentPatterns = EasyPatternNumbers;

        allPatterns = new GameObject[EasyPatternNumbers.Length +
                                    ModeratePatternNumbers.Length +
                                    DifficultPatternNumbers.Length];

        EasyPatternNumbers.CopyTo(allPatterns, 0);
        ModeratePatternNumbers.CopyTo(allPatterns, EasyPatternNumbers.Length);
        DifficultPatternNumbers.CopyTo(allPatterns, EasyPatternNumbers.Length + ModeratePatternNumbers.Length);

        Generate();
    }

    void FixedUpdate()
    {
        if (ControlPlayer.gameOver || HelpTutorial.isShowingHelp)
        {
            return;
        }

        if (lastPattern)
        {
            // A new pattern spawns once the last one is within 5 units of this spawner on x.
            if ((lastPattern.transform.position.x - transform.position.x) < 5)
            {
                Generate();
            }
        }

    }
    #endregion

    #region Private Methods
    private GameObject[] PickaSetOfPattern()
    {

        if (currentPatterns.Equals(EasyPatternNumbers))
        {
            currentPatterns = ModeratePatternNumbers;
        }
        else if (currentPatterns.Equals(ModeratePatternNumbers))
        {
            currentPatterns = DifficultPatternNumbers;
        }
        else if (currentPatterns.Equals(DifficultPatternNumbers))
        {
            currentPatterns = allPatterns;
        }
        else
        {
            currentPatterns = allPatterns;
        }

        return currentPatterns;
    }

    private GameObject PickaPattern(int index)
    {
        return currentPatterns[index];
    }

    private void Generate()
    {
        if (HelpTutorial.isShowingHelp)
        {
            return;
        }

        GameObject generateClone = null;

        if (!currentPatterns.Equals(allPatterns))
        {
            // Each new set is walked from its first pattern.
            if (patternIndex == currentPatterns.Length)
            {
                currentPatterns = PickaSetOfPattern();
                patternIndex = 0;
            }
        }
        else
        {
            // In random mode patternIndex is redrawn from the full range on every spawn.
            patternIndex = Random.Range(0, allPatterns.Length);
        }

        generateClone = PickaPattern(patternIndex);

        if (!currentPatterns.Equals(allPatterns))
        {
            patternIndex++;
        }

        Clone(generateClone);
    }

    private void Clone(GameObject generateClone)
    {
        if (generateClone)
        {
            lastPattern = Instantiate(generateClone, generateClone.transform.position, Quaternion.identity) as GameObject;
            // Removes the last seven characters Unity appends to clone names, so name checks such
            // as Contains("Coin") see the prefab name.
            lastPattern.name = lastPattern.name.Substring(0, lastPattern.name.Length - 7);
        }
    }
    #endregion
}

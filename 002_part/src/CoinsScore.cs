using UnityEngine;

/// <summary>
/// Holds a text mesh reference only; both callbacks are empty.
/// </summary>
public class CoinsScore : MonoBehaviour
{
    public TextMesh txtMesh;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

// Stand-in for the GUI kit's button and sprite, and the touch pad of the engine's standard assets.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool controlIsEnabled = true;
}

public class PackedSprite : MonoBehaviour
{
    public Color color = Color.white;
    public void SetColor(Color c) => color = c;
}

public class Joystick : MonoBehaviour
{
    /// <summary>Where touch input leaves the pad; the host sets it.</summary>
    public Vector2 position;
}

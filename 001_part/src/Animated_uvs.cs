using UnityEngine;

[System.Serializable]
public class Animated_uvs : MonoBehaviour
{

    public float scrollSpeed = 0.5F;
    public float offset;

    public virtual void Update()
    {
        // The offset advances per frame rather than per second, so scroll speed follows frame
        // rate.
        offset += 0.01f;
        ((Component) this).renderer.material.SetTextureOffset("_MainTex", new Vector2((float) 0, offset));
    }

    public virtual void Main()
    {
    }
}

using UnityEngine;

[System.Serializable]
public class Animated_uvs : MonoBehaviour
{

    public float scrollSpeed = 0.5F;
    public float offset;

    public virtual void Update()
    {
        // The offset advances by scrollSpeed per second, whatever the frame rate.
        offset += scrollSpeed * Time.deltaTime;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }

    public virtual void Main()
    {
    }
}

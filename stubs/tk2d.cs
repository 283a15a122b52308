// Stand-in for 2D Toolkit (tk2d): its camera, sprite and button components, without drawing.
using UnityEngine;

// Its camera is the Camera on its object (Component.camera).
public class tk2dCamera : MonoBehaviour
{
}

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}

// Presses arrive from the host, which sends messageName to targetObject.
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;
}

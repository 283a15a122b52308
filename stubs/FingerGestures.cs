// Stand-in for the FingerGestures input plug-in: the drag recognizer, whose drags the host raises.
using System;
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection
    {
    }
}

public class DragGesture
{
    internal DragGesture(Vector2 deltaMove)
    {
        DeltaMove = deltaMove;
    }

    public Vector2 DeltaMove { get; private set; }
}

public class DragRecognizer : MonoBehaviour
{
    public event Action<DragGesture> OnGesture;

    // Host side: one drag of deltaMove pixels.
    public void RaiseDrag(Vector2 deltaMove)
    {
        Action<DragGesture> handlers = OnGesture;
        if (handlers == null)
        {
            return;
        }
        DragGesture gesture = new DragGesture(deltaMove);
        Engine.Guard(() => handlers(gesture));
    }
}

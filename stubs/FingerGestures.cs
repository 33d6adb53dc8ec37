// Stand-in for the FingerGestures input library: FingerDownEvent/FingerUpEvent, and a component that turns
// the engine stand-in's touches into OnFingerDown/OnFingerUp messages to its own object.
using UnityEngine;

public class FingerDownEvent { public Vector2 Position; }
public class FingerUpEvent { public Vector2 Position; }

public class FingerEvents : MonoBehaviour
{
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (t.phase == TouchPhase.Began) SendMessage("OnFingerDown", new FingerDownEvent { Position = t.position });
            else if (t.phase == TouchPhase.Ended) SendMessage("OnFingerUp", new FingerUpEvent { Position = t.position });
        }
    }
}

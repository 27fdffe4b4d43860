// Stand-in for the Unity engine: the two UnityEngine.UI components the chapter select uses.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Image : Behaviour
{
    public Sprite sprite;
}

public class Button : Behaviour
{
    public bool interactable = true;
    public UnityEvent onClick = new UnityEvent();

    // The host's click: only an interactable button reacts.
    public void Click()
    {
        if (this.interactable)
            this.onClick.Invoke();
    }
}

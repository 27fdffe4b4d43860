using UnityEngine;

public class GameObjectEnableOnDebug : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		this.SetActive(DebugEnabler.DebugMode);
	}

	void OnEnable()
	{
		// Removed only in OnDestroy, so the listener survives deactivation and a later debug
		// change can reactivate the object.
		DebugEnabler.OnDebugChange.AddListener(this.SetActive);
	}

	void OnDestroy()
	{
		DebugEnabler.OnDebugChange.RemoveListener(this.SetActive);
	}

	// Methods
	private void SetActive(bool active)
	{
        this.gameObject.SetActive(active);
	}
}

using UnityEngine;

/// <summary>
/// Base of a character's behaviours: the character's dispatcher and this placed instance's
/// parameters.
/// </summary>
public class CharacterBehaviour : MonoBehaviour
{
    [SerializeField]
    private InstanceParameters instanceParameters;

    private CharacterDispatcher dispatcher;

    public CharacterDispatcher Dispatcher
    {
        get
        {
            if (this.dispatcher == null)
                this.dispatcher = GetComponentInParent<CharacterDispatcher>();
            return this.dispatcher;
        }
    }

    public InstanceParameters InstanceParameters { get { return this.instanceParameters; } }
}

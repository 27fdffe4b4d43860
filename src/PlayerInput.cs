using UnityEngine;

/// <summary>
/// The player's input: a tap jumps and the right mouse button turns.
/// </summary>
public class PlayerInput : CharacterBehaviour
{
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            this.Dispatcher.CommandRequested.Invoke(Command.Jump);

        if (Input.GetMouseButtonDown(1))
            this.Dispatcher.CommandRequested.Invoke(Command.Turn);
    }
}

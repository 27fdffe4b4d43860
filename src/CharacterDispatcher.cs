/*
 * Event hub shared by a character's behaviours: commands and control-block toggles are raised and
 * heard through it.
 */
using UnityEngine;

public class CharacterDispatcher : MonoBehaviour
{
    public CommandEvent CommandRequested;
    public BoolEvent ControlBlockToggled;
}

/// <summary>
/// Commands requested of a character through its CharacterDispatcher.
/// </summary>
public enum Command
{
    Jump,
    Turn
}

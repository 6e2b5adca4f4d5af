/// <summary>
/// The player's racer.
/// </summary>
public class CharacterController : Racer {
}

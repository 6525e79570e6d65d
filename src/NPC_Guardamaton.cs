/// <summary>
/// Robot guard: sees, chases and catches like the guard.
/// </summary>
public class NPC_Guardamaton : NPC_WelkGuard
{
}

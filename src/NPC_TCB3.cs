/// <summary>
/// Guard robot that the traps leave alone (they test for this component); otherwise like the
/// guard.
/// </summary>
public class NPC_TCB3 : NPC_WelkGuard
{
}

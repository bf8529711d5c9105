/// <summary>
/// The mover of the briscola cards.
/// </summary>
public class movetotargetbriscola : movetotarget {
}

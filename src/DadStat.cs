/// <summary>
/// The stats a dad's answers are scored on; each name is the key that EmitDadStat sends.
/// </summary>
public enum DadStat
{
	Support,
	Thirsty,
	Cool,
	Sarcasm,
	Wisdom,
	DadJoke
}

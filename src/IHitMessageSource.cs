/// <summary>
/// Something that deals a hit, so the hit can be credited to whoever threw or fired it.
/// </summary>
public interface IHitMessageSource
{
	HitMessage hitMessage { get; }
}

/// <summary>
/// A component that can be switched off by a flag without disabling the behaviour itself.
/// </summary>
public interface IDisableable
{
	bool disabled { get; set; }
}

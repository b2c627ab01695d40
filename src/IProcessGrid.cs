/// <summary>
/// A component beside a NavGrid that changes its cells after they are built. ProcessGrid may finish
/// later, on another thread or frame, but must end by calling navGrid.PostProcessComplete() exactly
/// once (on the main thread); the grid is not finished until every processor has.
/// </summary>
public interface IProcessGrid
{
	void ProcessGrid(NavGrid navGrid);
}

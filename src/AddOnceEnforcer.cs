/// <summary>
/// A class to enforce addition only occuring once based on specified conditions. 
/// Exchange this class for a raw float value when modifying Player stats to avoid
/// the asynchronous nature of adding and removing stats from overlapping regions.
/// </summary>
public class AddOnceEnforcer
{
    private float _amount;

    private bool _added = false;

    public AddOnceEnforcer(float amount)
    {
        _amount = amount;
    }

    public AddOnceEnforcer(float amount, bool isAlreadyAdded)
    {
        _amount = amount;
        _added = isAlreadyAdded;
    }

    /// <summary>
    /// Returns the amount only on the first Add since the last Remove; repeats return 0, so
    /// overlapping regions cannot stack the value.
    /// </summary>
    public float Add()
    {
        if (!_added)
        {
            _added = true;
            return _amount;
        }
        return 0;
    }

    /// <summary>
    /// Returns the negated amount only if it was added; a second Remove returns 0.
    /// </summary>
    public float Remove()
    {
        if (_added)
        {
            _added = false;
            return -_amount;
        }
        return 0;
    }

    public bool hasAdded
    {
        get { return _added; }
    }
}

/// <summary>
/// Anything that can report a yes-or-no answer whenever Value() is called.
/// </summary>
public interface IBoolable
{
    bool Value();
}

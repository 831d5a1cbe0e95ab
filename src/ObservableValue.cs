/// <summary>
/// Holds one value of type T, given at construction and replaceable through Value.
/// </summary>
public class ObservableValue<T>
{
    public T Value { get; set; }

    public ObservableValue(T value)
    {
        Value = value;
    }
}

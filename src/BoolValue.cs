/*
 * Holds an observable boolean that starts false, is read through IBoolable and is set by Toggle.
 */
using NaughtyAttributes;
using UnityEngine;

public class BoolValue : MonoBehaviour, IBoolable
{
    public ObservableValue<bool> ObservableValue = new ObservableValue<bool>(false);

    bool IBoolable.Value()
    {
        return ObservableValue.Value;
    }

    public void Toggle(bool state)
    {
        ObservableValue.Value = state;
    }
}

/*
 * Checks that a new BoolValue reads false through IBoolable and reads true after Toggle(true).
 */
using UnityEngine;
using Xunit;

public class BoolValueTests
{
    [Fact]
    public void ToggleSetsTheValueThatStartsFalse()
    {
        var boolValue = new GameObject("Bool").AddComponent<BoolValue>();
        IBoolable boolable = boolValue;
        Assert.False(boolable.Value());
        boolValue.Toggle(true);
        Assert.True(boolable.Value());
    }
}

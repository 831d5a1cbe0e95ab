/*
 * Builds an inactive Hands object with a RigBuilder, two ChainIK constraints and a Driver whose
 * hand fields are set before activation, as scene loading does. It then checks that Driver passes
 * the targets to the constraints, switches the object's active state and disables the rig.
 */
using UnityEngine;
using UnityEngine.Animations.Rigging;
using Xunit;

public class DriverTests
{
    [Fact]
    public void DriverSetsTheTargetsShowsHidesAndTogglesTheRig()
    {
        var hands = new GameObject("Hands");
        hands.SetActive(false);
        var rig = hands.AddComponent<RigBuilder>();
        var left = hands.AddComponent<ChainIKConstraint>();
        var right = hands.AddComponent<ChainIKConstraint>();
        var driver = hands.AddComponent<Driver>();
        Engine.SetField(driver, "leftHand", left);
        Engine.SetField(driver, "rightHand", right);
        // Activating now runs Awake, with the hand fields already set.
        hands.SetActive(true);

        Transform leftTarget = new GameObject("Left").transform, rightTarget = new GameObject("Right").transform;
        driver.Initialize(leftTarget, rightTarget);
        Assert.Same(leftTarget, left.data.target);
        Assert.Same(rightTarget, right.data.target);

        driver.Hide();
        Assert.False(hands.activeSelf);
        driver.Show();
        Assert.True(hands.activeSelf);
        driver.ToggleIKRig(false);
        Assert.False(rig.enabled);

        // Without a RigBuilder it does nothing.
        new GameObject("No rig").AddComponent<Driver>().ToggleIKRig(false);
    }
}

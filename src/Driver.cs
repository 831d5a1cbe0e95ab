/*
 * Drives a two-handed IK rig: Initialize points the left and right ChainIK constraints at the
 * given targets, and Show and Hide toggle the GameObject. ToggleIKRig switches the RigBuilder
 * found in Awake and does nothing if this object has none.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Animations.Rigging;

public class Driver : MonoBehaviour
{
    [SerializeField] private ChainIKConstraint leftHand;
    [SerializeField] private ChainIKConstraint rightHand;
    RigBuilder rig;

    void Awake()
    {
        rig = GetComponent<RigBuilder>();
    }

    public void Initialize(Transform leftHandTarget, Transform rightHandTarget)
    {
        leftHand.data.target = leftHandTarget;
        rightHand.data.target = rightHandTarget;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ToggleIKRig(bool state)
    {
        if (rig)
        {
            rig.enabled = state;
        }
    }
}

/*
 * Contract for a detector that is fed one input at a time, as the touch and drag detectors are.
 */
using UnityEngine;

public interface IGestureDetector
{
    void Enqueue(CustomInput currentInput);
}

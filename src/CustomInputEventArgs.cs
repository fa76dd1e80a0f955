/*
 * Wraps one CustomInput for event handlers; the input is fixed when the object is built.
 */
using UnityEngine;
using System;

public class CustomInputEventArgs : EventArgs
{
    public CustomInputEventArgs(CustomInput input)
    {
        Input = input;
    }

    public CustomInput Input { get; private set; }
}

/// <summary>
/// 1 フレームのタッチの入力.
/// </summary>
public class CustomInput
{
    /// <summary>
    /// Each flag is a plain settable property with no logic of its own.
    /// </summary>
    public bool IsDown { get; set; }
    public bool IsUp { get; set; }
    public bool IsDrag { get; set; }
}

using System;

/// <summary>
/// タッチの入力 (押した, 離した, ドラッグ) を受けて, 登録した相手に知らせる.
/// </summary>
public class TouchManager
{
    static TouchManager instance;
    public static TouchManager Instance { get { return instance ?? (instance = new TouchManager()); } }

    public event EventHandler<CustomInputEventArgs> TouchStart;
    public event EventHandler<CustomInputEventArgs> TouchEnd;
    public event EventHandler<CustomInputEventArgs> Drag;

    public void OnTouchStart(CustomInput input) { Raise(TouchStart, input); }
    public void OnTouchEnd(CustomInput input) { Raise(TouchEnd, input); }
    public void OnDrag(CustomInput input) { Raise(Drag, input); }

    void Raise(EventHandler<CustomInputEventArgs> handler, CustomInput input)
    {
        if (handler != null) handler(this, new CustomInputEventArgs(input));
    }
}

/*
 * Slides this object's local x by an eased offset from where it stood when SetUpScrollPos was
 * called, leaving y and z unchanged. SetUpScrollPos records the start and offset and starts the
 * timer. Update then advances along the easing curve each frame until _duration passes. On the
 * final frame it asks buttonMaker to destroy its old buttons, so a maker must be assigned before
 * any scroll ends.
 */
using UnityEngine;

//左右ボタンを押したときのボタンのスクロールくん
public class ButtonScroll : MonoBehaviour
{
	private Vector2  _destPos;
	private Vector2  _prevPos;
	double nowTime = 0f;

	[SerializeField]
	Easing.TYPE easetype;

	[SerializeField]
	double _duration = 0f;

	public bool isEasing = false;

	[SerializeField]
	ButtonMaker buttonMaker;

	ArrowButton.TYPE _type;

	public void SetUpScrollPos( Vector2 value,  double duration = 0f, ArrowButton.TYPE type = ArrowButton.TYPE.TYPE_NEKO)
	{
		_destPos = value;
		_type = type;
		_prevPos = new Vector2( transform.localPosition.x, transform.localPosition.y );

		// Passing 0 keeps the inspector's _duration, so callers can reuse the configured speed.
		if (duration != 0)
		{
			_duration = duration;
		}

		nowTime = 0f;
		isEasing = true;
	}

	public void SetButtonMaker(ButtonMaker maker)
	{
		buttonMaker = maker;
	}

	void Update()
	{
		if (isEasing) 
		{
			var easing = new Easing.Easing();
			Vector2 value = new Vector2();

			nowTime += Time.deltaTime;
			// Clamping nowTime makes the last call evaluate the curve exactly at its end rather
			// than past it. Clearing isEasing ends the animation after this frame.
			if (nowTime > _duration) 
			{
				buttonMaker.DestroyOldCreateButton();
				nowTime = _duration; 
				isEasing = false;
			}

			value.x = (float)easing.calcEasing(nowTime, _duration, _destPos.x, 0, easetype);
			
			Vector3 vec = transform.localPosition;
			// The eased value is added to the recorded start, so _destPos is a relative
			// displacement, not an absolute target.
			vec.x = _prevPos.x + value.x;
			transform.localPosition = vec;
		}
	}
}

/*
 * Contract for an effect that starts and stops its own sound effect and background music
 * separately, and that can be destroyed with a duration argument.
 */
using UnityEngine;

public interface IEffect
{
	/// <summary>
	/// SEの再生
	/// </summary>
	void PlaySE();

	/// <summary>
	/// BGMの再生
	/// </summary>
	void PlayBGM();

	/// <summary>
	/// SEの停止
	/// </summary>
	void StopSE();

	/// <summary>
	/// BGMの停止
	/// </summary>
	void StopBGM();

	/// <summary>
	/// エフェクトの削除
	/// </summary>
	/// <param name="duration">Duration.</param>
	void Destroy( int duration );
}

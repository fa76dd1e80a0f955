/*
 * Contract for the main cat object: its cry, its reaction to a push, and a change of expression.
 */
using UnityEngine;

public interface IMainNekoObject 
{
	/// <summary>
	/// ねこの鳴き声
	/// </summary>
	void PlayNekoSe ();

	/// <summary>
	/// ねこを押す
	/// </summary>
	void PushNeko();

	/// <summary>
	/// ねこの表情を変える
	/// </summary>
	void SetAnimState ();
}

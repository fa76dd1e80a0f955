/*
 * Provides a button handler that looks up the scene's MainSceneManager with FindObjectOfType.
 */
using UnityEngine;

/// <summary>
/// メインボタン
/// </summary>
public class MainSceneButton : MonoBehaviour
{
	public void GoMainUtinekoMode()
	{
        MainSceneManager mainSceneManager = FindObjectOfType<MainSceneManager>();
    }
}

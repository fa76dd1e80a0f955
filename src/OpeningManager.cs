using System.Collections;
using UnityEngine;

/// <summary>
/// オープニングの絵を順に見せる. 最初の絵は次へのボタンで, その後の絵は時間で進み,
/// 最後の絵の後にチュートリアルへのボタンを出す.
/// </summary>
public class OpeningManager : MonoBehaviour
{
    //オープニングの絵 (見せる順)
    [SerializeField]
    private GameObject[] _pictures;
    //チュートリアルを始めるボタン
    [SerializeField]
    private GameObject _startButton;
    //2 枚目からの絵を見せる時間
    [SerializeField]
    private float _showTime = 2f;

    void Start()
    {
        for (int i = 0; i < _pictures.Length; i++)
        {
            _pictures[i].SetActive(i == 0);
        }
        _startButton.SetActive(false);
    }

    //index 番目の絵が終わった: 次の絵か, 最後ならチュートリアルへのボタン
    public void SpriteEnd(int index)
    {
        _pictures[index].SetActive(false);
        if (index + 1 < _pictures.Length)
        {
            _pictures[index + 1].SetActive(true);
            StartCoroutine(ShowNext(index + 1));
        }
        else
        {
            _startButton.SetActive(true);
        }
    }

    private IEnumerator ShowNext(int index)
    {
        yield return new WaitForSeconds(_showTime);
        SpriteEnd(index);
    }
}

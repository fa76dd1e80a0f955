/// <summary>
/// ウチネコの名前に使えない言葉が入っていないか調べる.
/// </summary>
public class NGWordChecker
{
    //名前に使えない言葉
    private static readonly string[] ngWords = { "ばか", "あほ", "しね", "くそ", "ころす" };

    public bool IsNgWord(string word)
    {
        foreach (string ng in ngWords)
        {
            if (word.Contains(ng))
            {
                return true;
            }
        }
        return false;
    }
}

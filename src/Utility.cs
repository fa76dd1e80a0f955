using System;

public static class Utility
{
    //date が期限日 limit 以前 (期限日当日を含む) なら true
    public static bool CompareDate(DateTime date, DateTime limit)
    {
        return date.Date <= limit.Date;
    }

    //秒数を "分:秒" の文字列にする (端数は切り捨て)
    public static string FloatToTimeText(float seconds)
    {
        int total = seconds > 0 ? (int)seconds : 0;
        return (total / 60) + ":" + (total % 60).ToString("00");
    }
}

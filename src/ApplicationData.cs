/*
 * Records the first, previous and current launch times in PlayerPrefs as DateTime strings when
 * constructed, and exposes them read-only.
 */
using System;
using UnityEngine;

public class ApplicationData
{
    const string FIRST_START_UP_KEY = "FirstStartUp";
    const string PREV_START_UP_KEY = "PrevStartUpKey";

    public ApplicationData()
    {
        //読み込み
        LoadDate();
    }
    //初回起動日
    public DateTime firstStartUpDate { get; private set; }
    //前回起動日
    public DateTime prevStartUpDate { get; private set; }
    //今回起動日立
    public DateTime latestStartUpDate { get; private set; }
    //初回起動化
    public bool isFirstStartUp { get; private set; }

    /// <summary>
    /// A first launch is detected by an empty stored value. The current time is then stored, so
    /// later launches parse that saved string back.
    /// </summary>
    private void LoadDate()
    {
        string firstStartUpDateString = PlayerPrefs.GetString(FIRST_START_UP_KEY, string.Empty);
        if (string.IsNullOrEmpty(firstStartUpDateString))
        {
            isFirstStartUp = true;
            //初回起動日がデータに保存されてなければ現在の日時で保存する
            firstStartUpDateString = System.DateTime.Now.ToString();
            PlayerPrefs.SetString(FIRST_START_UP_KEY, firstStartUpDateString);
        }
        // Dates are written with DateTime.ToString and read back with DateTime.Parse, so both rely
        // on the current culture's date format.
        firstStartUpDate = System.DateTime.Parse(firstStartUpDateString);
        Debug.Log("初次启动日" + firstStartUpDate.ToString() + string.Empty);

        string prevStartUpDateString = PlayerPrefs.GetString(PREV_START_UP_KEY, string.Empty);
        Debug.Log("上次启动日" + prevStartUpDateString + string.Empty);

        // The stored previous date is read before being overwritten with now, so prevStartUpDate
        // is the last launch's time. When nothing is stored, previous and latest are both now.
        if (string.IsNullOrEmpty(prevStartUpDateString))
        {
            //前回起動日がデータに保存されてなければ現在の日時を前回起動日とする
            prevStartUpDate = System.DateTime.Now;
            PlayerPrefs.SetString(PREV_START_UP_KEY, prevStartUpDate.ToString());
        }
        else
        {
            //保存されている前回起動日を読む
            prevStartUpDate = System.DateTime.Parse(prevStartUpDateString);
            //今回起動日は現在の日時
            PlayerPrefs.SetString(PREV_START_UP_KEY, System.DateTime.Now.ToString());
        }
        //最終起動日を更新	
        latestStartUpDate = System.DateTime.Now;
        Debug.Log("最新启动日" + latestStartUpDate.ToString() + string.Empty);

    }

}

// ランキングサーバーの代役. src が点数を送るサーバー (Welletec8Sever の https://ranking.example/game/ の create.php と
// read.php, SNSRankng の http://games.ranking.example/Tamarun/php/ の test2.php, Ranking.txt, PrevTop.txt) の代わりに,
// この機械のループバック (127.0.0.1) だけで待ち受ける小さな HTTP サーバー. ホストが起動し, WebRequests.hostMap が
// 2 つのホストをここへ振り向ける. 送られたものはホストの保存フォルダの下のファイルに置き, 本当に順位を付ける.
// - create.php (name, score, mjson): 今週 (月曜から) の記録に加える
// - read.php (uid): {"present": [順位の JSON], "data": [今週の上位 20 人の猫の JSON]}. present はその uid が
//   前の週に入った順位 ({"sec": 週の始め, "rank": n}) で, 1 度だけ答える
// - test2.php (score, userID, platform): 今のトップより高ければ Ranking.txt を書き替え, 前のものを PrevTop.txt に残す
// - Ranking.txt, PrevTop.txt: 1 行目がトップの点数 (まだ無ければ 0)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Answers the game's ranking requests from files in one folder. Start finds a free loopback port
/// by briefly opening a TcpListener on port 0, then opens an HttpListener there with one background
/// thread; later calls only change the folder. Serve handles one request at a time and decodes the
/// url-encoded form. It answers under the same lock, giving 404 for other file names and 500 with
/// the exception's message when a field is missing or not a number. Scores sit in rows.txt as
/// tab-separated lines of week, uid, score and cat JSON. presented.txt keeps the week-and-uid pairs
/// already told.
/// </summary>
public static class RankingServer
{
    [Serializable] class Reply { public List<string> present = new List<string>(); public List<string> data = new List<string>(); }
    [Serializable] class Rank { public string sec; public int rank; }
    class Row { public string week, uid, mjson; public long score; }

    static readonly object gate = new object();
    static HttpListener listener;
    static string url, folder;

    // 保存先を dataFolder にして (まだなら起動して) 待ち受けの URL を返す
    public static string Start(string dataFolder)
    {
        lock (gate)
        {
            folder = dataFolder;
            if (listener != null) return url;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
        }
        new Thread(Serve) { IsBackground = true }.Start();
        return url;
    }

    static void Serve()
    {
        while (true)
        {
            var context = listener.GetContext();
            string body;
            int status = 200;
            try
            {
                string form;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) form = reader.ReadToEnd();
                lock (gate) body = Answer(Path.GetFileName(context.Request.Url.AbsolutePath), Parse(form));
                if (body == null) { status = 404; body = "not found"; }
            }
            catch (Exception e) { status = 500; body = e.Message; }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static Dictionary<string, string> Parse(string form)
    {
        return form.Split('&').Where(f => f.Contains('=')).Select(f => f.Split(new[] { '=' }, 2))
            .ToDictionary(f => Uri.UnescapeDataString(f[0]), f => Uri.UnescapeDataString(f[1].Replace('+', ' ')));
    }

    static string FilePath(string name) { Directory.CreateDirectory(folder); return Path.Combine(folder, name); }
    static string Read(string name) { var p = FilePath(name); return File.Exists(p) ? File.ReadAllText(p) : ""; }
    static long Top() { long top; return long.TryParse(Read("Ranking.txt").Split('\n')[0].Trim(), out top) ? top : 0; }
    static string Week(DateTime day) { return day.Date.AddDays(-(((int)day.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd 00:00:00"); }

    static string Answer(string file, Dictionary<string, string> form)
    {
        switch (file)
        {
            case "create.php":
                File.AppendAllText(FilePath("rows.txt"), string.Join("\t", Week(DateTime.Now), form["name"], long.Parse(form["score"]).ToString(), form["mjson"]) + "\n");
                return "ok";
            case "read.php":
                return Ranking(form["uid"]);
            case "test2.php":
                long score = long.Parse(form["score"]);
                if (score <= Top()) return "not top";
                File.WriteAllText(FilePath("PrevTop.txt"), Top() + "\r\n");
                File.WriteAllText(FilePath("Ranking.txt"), score + "\r\n" + form["userID"] + "\r\n" + form["platform"] + "\r\n");
                return "top";
            case "Ranking.txt":
            case "PrevTop.txt":
                var text = Read(file);
                return text == "" ? "0\r\n" : text;
        }
        return null;
    }

    // 週ごとに各 uid の一番よい記録を点数の順に並べる
    static string Ranking(string uid)
    {
        var rows = Read("rows.txt").Split('\n').Where(l => l.Length > 0).Select(l => l.Split(new[] { '\t' }, 4))
            .Select(f => new Row { week = f[0], uid = f[1], score = long.Parse(f[2]), mjson = f[3] });
        var weeks = rows.GroupBy(r => r.week).ToDictionary(w => w.Key,
            w => w.GroupBy(r => r.uid).Select(u => u.OrderByDescending(r => r.score).First()).OrderByDescending(r => r.score).ToList());
        var reply = new Reply();
        List<Row> now;
        if (weeks.TryGetValue(Week(DateTime.Now), out now)) reply.data = now.Take(20).Select(r => r.mjson).ToList();
        var told = Read("presented.txt").Split('\n');
        foreach (var w in weeks.Where(w => string.CompareOrdinal(w.Key, Week(DateTime.Now)) < 0 && !told.Contains(w.Key + "\t" + uid)))
        {
            int rank = w.Value.FindIndex(r => r.uid == uid) + 1;
            if (rank == 0) continue;
            reply.present.Add(JsonUtility.ToJson(new Rank { sec = w.Key, rank = rank }));
            File.AppendAllText(FilePath("presented.txt"), w.Key + "\t" + uid + "\n");
        }
        return JsonUtility.ToJson(reply);
    }
}

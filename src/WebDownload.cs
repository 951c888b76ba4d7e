/*
 * Downloads files with WWW into a local data/ folder. Start reads config.ini from the parent of
 * Application.dataPath and sets webservername to the text after txt_wwwaddress=, up to
 * gameresource_isdownload, plus "data/". AddDownLoad normalises a URL and queues it unless it is
 * already queued or in flight. Each frame, Update starts at most one queued URL while fewer than
 * maxdownload are active, and finishes at most one completed download: it writes the bytes under
 * data/ on success, or creates an empty .temp file on error. OnGUI lists the active downloads with
 * their progress or error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

class DownLoadItem
{
    string url;
    int times;
}

public class WebDownload : MonoBehaviour
{

    /// <summary>
    /// URLs waiting to start, taken from the front, so they start in the order they were added.
    /// </summary>
    List<string> DownLoadQueue = new List<string>();

    List<WWW> downloadinglist = new List<WWW>();

    /// <summary>
    /// Set in Awake, so GetInstance returns null until this component has woken, and a second
    /// WebDownload overwrites the reference.
    /// </summary>
    public static WebDownload instance;

    public int maxdownload = 40;

    public string webservername = string.Empty;

    public static WebDownload GetInstance()
    {
        return instance;
    }

    public void AddDownLoad(string str)
    {
        // The steps turn " a\b c.png " into "a/b%20c.png", so the same file requested with
        // different spacing or slashes is queued only once.
        str = str.Trim();
        str = str.Replace(" ", "%20");
        str = str.Replace('\\', '/');
        if (DownLoadQueue.IndexOf(str) < 0)
        {
            if (GetWD(str) == null)
            {
                DownLoadQueue.Add(str);
            }
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(GetIp());
    }

    IEnumerator GetIp()
    {
        string url = "file:///" + Directory.GetParent(Application.dataPath) + "/config.ini";
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            if (www.error != null)
            {
                Debug.LogError(www.error);
            }
            else
            {
                string str = www.text;
                // For text "txt_wwwaddress= X/ gameresource_isdownload=1", the substring between
                // the key's end and the second marker trims to "X/", so webservername becomes
                // "X/data/". If either marker is missing, IndexOf returns -1 and Substring throws.
                int st = str.IndexOf("txt_wwwaddress");
                int end = str.IndexOf("gameresource_isdownload");
                string key = "txt_wwwaddress=";
                string ip = str.Substring(st + key.Length, end - (st + key.Length));
                ip = ip.Trim();
                webservername = ip + "data/";
            }
        }
        else
        {
            Debug.LogError("下载配置文件错误");
        }
        www.Dispose();
    }

    WWW GetWD(string url)
    {
        foreach (var wd in downloadinglist)
        {
            if (wd.url == url)
            {
                return wd;
            }
        }
        return null;
    }

    void OnGUI()
    {
        int y = 0;
        foreach (var item in downloadinglist)
        {
            if (item.error == null)
            {
                // progress runs from 0 to 1 and is shown as a percentage (0.25 shows as 25), one
                // row every 30 pixels.
                GUI.Label(new Rect(20, y * 30, 1000, 25), item.url + " 已完成:" + item.progress * 100.0f + "%");
            }
            else
            {
                GUI.Label(new Rect(20, y * 30, 1000, 25), item.url + " 下载错误:" + item.error.ToString());
            }
            ++y;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Only one URL leaves the queue per frame, even when several slots are free.
        if (downloadinglist.Count < maxdownload)
        {
            if (DownLoadQueue.Count > 0)
            {
                if (DownLoadQueue.Count > 0)
                {
                    // A URL already in flight is removed from the queue without starting a second
                    // request.
                    if (GetWD(DownLoadQueue[0]) == null)
                    {
                        downloadinglist.Add(new WWW(DownLoadQueue[0]));
                    }
                    DownLoadQueue.RemoveAt(0);
                }
            }
        }
        // Each frame handles at most one finished download and then breaks, because RemoveAt
        // shifts the later indices; other finished downloads wait for later frames.
        for (int i = 0; i < downloadinglist.Count; ++i)
        {
            if (downloadinglist[i].isDone)
            {
                string url = downloadinglist[i].url;
                url = url.Replace("%20", " ");
                // The local path is "data/" plus the URL after the webservername prefix, with %20
                // turned back into spaces; webservername "X/data/" and URL "X/data/a/b.png" give
                // "data/a/b.png". Every URL must start with webservername, and a URL shorter than
                // it makes Substring throw.
                string path = "data/" + url.Substring(webservername.Length, url.Length - webservername.Length);
                if (downloadinglist[i].error == null)
                {
                    if (downloadinglist[i].bytes != null)
                    {
                        byte[] data = downloadinglist[i].bytes;
                        string filePath = Path.GetFullPath(path);
                        string tempfilePath = filePath + ".temp";
                        // A .temp marker left by an earlier failed attempt is deleted before the
                        // real file is written.
                        if (File.Exists(tempfilePath))
                        {
                            File.Delete(tempfilePath);
                        }
                        // The directory is cut at the last backslash of the full path, so it is
                        // created only when Path.GetFullPath returns backslash separators.
                        int filedirectoryindex = filePath.LastIndexOf('\\');
                        string filedirectory = filePath;
                        if (filedirectoryindex >= 0)
                        {
                            filedirectory = filePath.Substring(0, filedirectoryindex);

                            if (!Directory.Exists(filedirectory))
                            {
                                Directory.CreateDirectory(filedirectory);
                            }
                        }
                        // File.Create overwrites any existing file at this relative path, which
                        // resolves against the process's current directory.
                        using (FileStream stream = File.Create(path))
                        {
                            stream.Write(data, 0, data.Length);
                        }
                    }
                    else
                    {
                        Debug.LogError(url + " download faild");
                    }
                    downloadinglist[i].Dispose();
                    downloadinglist.RemoveAt(i);
                    break;
                }
                else
                {
                    string str = downloadinglist[i].url + " download faild" + downloadinglist[i].error;
                    downloadinglist[i].threadPriority = ThreadPriority.Low;
                    Debug.Log(str);
                    string filePath = Path.GetFullPath(path);
                    int filedirectoryindex = filePath.LastIndexOf('\\');
                    string filedirectory = filePath;
                    if (filedirectoryindex >= 0)
                    {
                        filedirectory = filePath.Substring(0, filedirectoryindex);

                        if (!Directory.Exists(filedirectory))
                        {
                            Directory.CreateDirectory(filedirectory);
                        }
                    }
                    // On error only an empty "path.temp" marker is created, if one is not already
                    // there; the download leaves the list and is not retried here.
                    string filefullpath = path + ".temp";
                    if (!File.Exists(filefullpath))
                    {
                        using (FileStream fs = File.Create(filefullpath))
                        {
                        }
                    }
                    downloadinglist[i].Dispose();
                    downloadinglist.RemoveAt(i);
                    break;
                }

            }
        }
    }
}

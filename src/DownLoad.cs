/*
 * Updates local bundles from a remote file list after startup. It fetches the list, compares each
 * entry's version with the local version file, and downloads new or changed files one by one into
 * memory. It then writes those files into the bundle folder and rewrites the local list. Start
 * sets the remote base URL and list path per platform, and the object outlives scene loads until
 * over or an empty change list destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using System;
using System.IO;

public class DownLoad : MonoBehaviour
{
    private WWW loader;
    private string version = "0.0.0";
    private string server_version = string.Empty;
    private string path = string.Empty;
    private string platform = string.Empty;

    /// <summary>
    /// Maps file name to downloaded bytes; nothing is written to disk until the download loop has
    /// finished.
    /// </summary>
    private Dictionary<string, byte[]> loadBys = new Dictionary<string, byte[]>();

    void Start()
    {
        if (!TimeTick.instance.checkPack)
        {
            Destroy(gameObject);
            return;

        }
        // Keeps the checker alive while the login flow changes scenes.
        DontDestroyOnLoad(gameObject);
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                platform = "http://203.0.113.10/kitty/GameAssetBundle/Android/";
                path = Application.persistentDataPath + "/VersionList.txt";
                break;
            case RuntimePlatform.IPhonePlayer:
                platform = "http://203.0.113.10/kitty/GameAssetBundle/IOS/";
                path = Application.persistentDataPath + "/VersionList.txt";
                break;
            default:
                platform = Application.dataPath.Replace("Assets", "Export/GameAssetBundle/Android/");
                path = Application.persistentDataPath + "/version.txt";
                break;

        }
        StartCoroutine(downNowVersion());
    }
    /// <summary>
    /// pte.s1 records the result code joined with the message. Result -1 reports the message
    /// through DEBUG, 1 writes server_version, and every result destroys the object.
    /// </summary>
    void over(int result, string error)
    {
        pte.s1 = result + error;
        switch (result)
        {
            case -1:
                TimeTick.instance.DEBUG(error, true);
                break;
            case 1://更新完成
                FileUtils.CreateFile(server_version, path);
                break;
        }
        Destroy(gameObject);
    }

    public IEnumerator downNowVersion()
    {
        loader = new WWW(platform + "VersionList.txt");
        yield return loader;
        if (loader.error != null)
        {
            over(-1, loader.error);
            yield break;
        }
        VersionData[] datas = JsonProcess.decode<VersionData[]>(loader.text);
        // The local list must be a valid JSON array; a repeated name in it makes the Add below
        // throw.
        VersionData[] steamfiles = JsonProcess.decode<VersionData[]>(FileUtils.ReadAllText(path));
        Dictionary<string, VersionData> localdatas = new Dictionary<string, VersionData>();
        for (int i = 0; i < steamfiles.Length; i++)
        {
            localdatas.Add(steamfiles[i].name, steamfiles[i]);
        }

        List<VersionData> changelist = new List<VersionData>();
        for (int i = 0; i < datas.Length; i++)
        {
            // Entries whose name resolves outside ABLoader.path, such as a name with .. segments
            // or an absolute path, are neither downloaded nor recorded.
            if (!IsInsideFolder(ABLoader.path, datas[i].name))
            {
                continue;
            }
            // An entry is downloaded when it is absent locally or its version differs; for
            // example, local version 3 against remote 4 is fetched, while equal versions are left
            // alone.
            if (localdatas.ContainsKey(datas[i].name))
            {
                if (localdatas[datas[i].name].version != datas[i].version)
                {
                    changelist.Add(datas[i]);
                }
            }
            else
            {
                changelist.Add(datas[i]);
            }
        }
        // When nothing changed, the local version file is not rewritten.
        if (changelist.Count == 0)
        {
            Destroy(gameObject);
            yield break;
        }
        yield return 0;
        for (int i = 0; i < changelist.Count; i++)
        {
            yield return StartCoroutine(down(changelist[i].name));
            // Updates the in-memory list so the rewritten file records the downloaded versions.
            if (localdatas.ContainsKey(changelist[i].name))
            {
                localdatas[changelist[i].name].version = changelist[i].version;
            }
            else
            {
                localdatas.Add(changelist[i].name, changelist[i]);
            }
        }

        foreach (var item in loadBys)
        {
            FileUtils.CreateFile(item.Value, ABLoader.path+item.Key);
            yield return 0;
        }

        // The rewritten list keeps local entries missing from the server as well as all updated
        // ones.
        VersionData[] versionList = new VersionData[localdatas.Count];
        localdatas.Values.CopyTo(versionList, 0);
        FileUtils.CreateFile(JsonProcess.encode(versionList), path);
        over(0, null);
    }

    IEnumerator down(string file)
    {
        pte.s1 = file;
        loader = new WWW(platform + file);
        yield return loader;
        if (loader.error != null)
        {
            over(-1, loader.error);
            yield break;
        }

        // A file name listed twice on the server would make this Add throw.
        loadBys.Add(file, loader.bytes);
    }

    /// <summary>
    /// Resolves the base folder (or the current folder if it is empty) and base plus name to full
    /// paths, then checks that the second starts with the first plus a separator. The trailing
    /// separator stops /data2 from matching /data. Path.Combine returns an absolute name unchanged,
    /// so it fails the check. The comparison is ordinal, so it is case-sensitive.
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string name)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(baseDir) ? "." : baseDir, name));
        return full.StartsWith(root, StringComparison.Ordinal);
    }
}

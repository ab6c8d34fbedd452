/*
 * Provides coroutine-based HTTP helpers on a singleton that survives scene loads. LinGet sends a
 * GET with an APPCODE Authorization header. LinPost sorts the form fields by key, signs their
 * joined values plus a key string with MD5, and posts them with the signature. Each callback
 * receives the finished UnityWebRequest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
public class LJFWL : MonoBehaviour
{
    /// <summary>
    /// get请求到的网址
    /// </summary>
    public string baseUrl = "http://api.sample.example/user/reg?";
    public static LJFWL Instance;

    /// <summary>
    /// An object becomes Instance and is kept across scenes only if no Instance exists or the
    /// previous one's object is gone.
    /// </summary>
    void Awake()
    {
        if (Instance == null || Instance.gameObject == null)
        {
            Instance = this;
            //切换场景其他场景也可以使用
            DontDestroyOnLoad(this);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LinGet(string url, System.Action<UnityWebRequest> action,string appcode)
    {
        StartCoroutine(Get(url, action,appcode));
    }

    IEnumerator Get(string url, System.Action<UnityWebRequest> action,string appcode)
    {
        UnityWebRequest webReq = UnityWebRequest.Get(url);
        webReq.SetRequestHeader("Authorization", "APPCODE " + appcode);
        yield return webReq.Send();
        // The callback runs whether or not the request succeeded, so it must inspect the request
        // itself.
        action(webReq);
    }

    public void LinPost(string url, System.Action<UnityWebRequest> action, Dictionary<string, string> dic)
    {
        StartCoroutine(Post(url, action, dic));
    }


    public static void printDic(Dictionary<string, string> dic)
    {
        foreach (KeyValuePair<string, string> kvp in dic)
        {
            Debug.LogError("dic = " + kvp.Key + kvp.Value);
        }
    }
    IEnumerator Post(string url, System.Action<UnityWebRequest> action, Dictionary<string, string> dic)
    {
        // Rebuilding in key order makes dicToStr join values by key, e.g. {b:2, a:1} is signed as
        // "1&2" plus the key string.
        var resultOrderBy = dic.OrderBy(o => o.Key);
        dic = resultOrderBy.ToDictionary(o => o.Key, p => p.Value);

        string dicToStr = LJFWL.dicToStr(dic);
        dicToStr = dicToStr + "YOUR_SIGN_KEY";//加上密钥
        string md5str = MD5String(dicToStr);//得到签名
        Debug.LogError("md5 sign = " + md5str);
        // sign is added after hashing, so it is not part of its own input. A field already named
        // sign would make Add throw.
        dic.Add("sign", md5str);
        UnityWebRequest webReq = UnityWebRequest.Post(url, dic);
        yield return webReq.Send();
        action(webReq);
    }
    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters.
    /// </summary>
    public static string MD5String(string str)
    {
        byte[] bs = Encoding.UTF8.GetBytes(str);
        byte[] hs = MD5.Create().ComputeHash(bs);
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hs)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
    /// <summary>
    /// Joins only the values with '&amp;' and drops the trailing separator; keys appear only in the
    /// logged text. An empty dictionary makes Substring(0, -1) throw.
    /// </summary>
    public static string dicToStr(Dictionary<string, string> dic)
    {
        string showStr = "";
        string postStr = "";
        foreach (KeyValuePair<string, string> kvp in dic)
        {
            postStr = postStr + kvp.Value + "&";
            showStr = showStr + kvp.Key + " : " + kvp.Value + "\n";
        }

        postStr = postStr.Substring(0,postStr.Length - 1);

        Debug.LogError("dic = \n" + showStr);
        return postStr;
    }
}

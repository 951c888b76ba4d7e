/*
 * Wraps an OSS client from the Aliyun.OSS library, bound to one endpoint and bucket. It offers
 * blocking and callback-based upload and download, plus an ETag lookup. Each method catches any
 * exception, logs it, and reports failure as false, an empty or partial list, or null instead of
 * throwing. The async pairs pass the caller's callback as the async state, and the completion
 * handlers recover it by casting before invoking it with the outcome.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

using Aliyun.OSS;

using UnityEngine.Networking;

public class OSSManager : Singleton<OSSManager>
{
    private static string accessKeyId = "<ACCESS_KEY_ID>";   //调用API操作资源所需的Access Key ID。
    private static string accessKeySecret = "<ACCESS_KEY_SECRET>";//调用API操作资源所需的Access Key Secret。
    private static string endpoint = "http://oss-cn-beijing.aliyuncs.com"; //您选定的OSS数据中心访问域名，例如oss-cn-hangzhou.aliyuncs.com。
    public static string bucketName = "<BUCKET_NAME>";

    /// <summary>
    /// One client shared by every call, created with the static credentials when the instance is
    /// built.
    /// </summary>
    OssClient client = new OssClient(endpoint, accessKeyId, accessKeySecret);

    public OSSManager()
    {
    }

    #region 服务端代码

    /// <summary>
    /// Returns true once PutObject returns; the result object is not inspected.
    /// </summary>
    public bool Upload(string fileName, byte[] content)
    {
        try
        {
            MemoryStream ms = new MemoryStream(content);
            PutObjectResult result = client.PutObject(bucketName, fileName, ms);
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
        return false;
    }

    /// <summary>
    /// Uploads the file at localPath under the object key fileName.
    /// </summary>
    public bool UploadFile(string fileName, string localPath)
    {
        try
        {
            client.PutObject(bucketName, fileName, localPath);
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
        return false;
    }

    /// <summary>
    /// Only a failure to start the request reports false here; otherwise UploadDone reports the
    /// outcome later.
    /// </summary>
    public void UploadAsync(string fileName, byte[] content, Action<bool> callback)
    {
        try
        {
            MemoryStream ms = new MemoryStream(content);
            client.BeginPutObject(bucketName, fileName, ms, UploadDone, callback);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            callback.Invoke(false);
        }
    }

    /// <summary>
    /// Completes the put. result stays false if EndPutObject throws, and when the state is not an
    /// Action&lt;bool&gt; no callback is made.
    /// </summary>
    void UploadDone(IAsyncResult ar)
    {
        bool result = false;
        try
        {
            PutObjectResult putResult = client.EndPutObject(ar);
            result = true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
        Action<bool> callback = ar.AsyncState as Action<bool>;
        if (callback != null)
        {
            callback.Invoke(result);
        }
    }

    /// <summary>
    /// Reads the object body in 1024-byte chunks and appends only the bytes each Read returned. On
    /// failure the out list holds whatever was read before the exception, and false is returned.
    /// </summary>
    public bool Download(string fileName, out List<byte> byteList)
    {
        byteList = new List<byte>();
        try
        {
            // 获取Object，返回结果为OssObject类型
            var ossObject = client.GetObject(bucketName, fileName);
            // 通过OssObject的Content读取Object的内容
            using (Stream requestStream = ossObject.Content)
            {
                int byteLength = 1024;
                byte[] buf = new byte[byteLength];
                int perLength = 0;
                while ((perLength = requestStream.Read(buf, 0, byteLength)) != 0)
                {
                    for (int i = 0; i < perLength; i++)
                    {
                        byteList.Add(buf[i]);
                    }
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
        return false;
    }

    /// <summary>
    /// Both branches leave an empty file to write into, since FileMode.Create truncates an existing
    /// one, so the file ends up holding only the downloaded bytes.
    /// </summary>
    public bool DownloadToFile(string fileName, string localPath)
    {
        try
        {
            // 获取Object，返回结果为OssObject类型
            var ossObject = client.GetObject(bucketName, fileName);
            // 通过OssObject的Content读取Object的内容
            using (Stream requestStream = ossObject.Content)
            {
                FileStream fs = null;
                if (!File.Exists(localPath))
                {
                    fs = File.Create(localPath);
                }
                else
                {
                    fs = File.Open(localPath, FileMode.Create);
                }

                int byteLength = 1024;
                byte[] buf = new byte[byteLength];
                int perLength = 0;
                while ((perLength = requestStream.Read(buf, 0, byteLength)) != 0)
                {
                    fs.Write(buf, 0, perLength);
                }
                fs.Close();
            }

            return true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
        return false;
    }

    /// <summary>
    /// A failure to start the request calls back at once with false and an empty list.
    /// </summary>
    public void DownloadAsync(string fileName, Action<bool, List<byte>> callback)
    {
        try
        {
            var ar = client.BeginGetObject(bucketName, fileName, DownloadDone, callback);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            callback.Invoke(false, new List<byte>());
        }
    }

    /// <summary>
    /// Uses the same chunked read as Download; the callback receives the bytes read so far even
    /// when result is false.
    /// </summary>
    void DownloadDone(IAsyncResult ar)
    {
        bool result = false;
        List<byte> byteList = new List<byte>();
        try
        {
            var ossObject = client.EndGetObject(ar);
            using (Stream requestStream = ossObject.Content)
            {
                int byteLength = 1024;
                byte[] buf = new byte[byteLength];
                int perLength = 0;
                while ((perLength = requestStream.Read(buf, 0, byteLength)) != 0)
                {
                    for (int i = 0; i < perLength; i++)
                    {
                        byteList.Add(buf[i]);
                    }
                }
            }

            result = true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
        Action<bool, List<byte>> callback = ar.AsyncState as Action<bool, List<byte>>;
        if (callback != null)
        {
            callback.Invoke(result, byteList);
        }
    }

    /// <summary>
    /// Returns the ETag string from the object's metadata, or null after logging the bucket, key
    /// and exception when the request fails.
    /// </summary>
    public string GetMD5(string fileName)
    {
        try
        {
            string ETag = client.GetObjectMetadata(bucketName, fileName).ETag;
            return ETag;
        }
        catch (Exception ex)
        {
            Debug.LogErrorFormat("bucketName:{0},fileName:{1}", bucketName, fileName);
            Debug.LogError(" Get MD5 Fail . " + ex);
            return null;
        }
    }

    #endregion
}

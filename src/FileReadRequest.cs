/*
 * Describes file reads and hands them to the async framework. A request holds a path, a
 * string-or-byte read type and an optional caller parameter. Each FileReadResult carries its
 * request back with the text, the bytes or the exception. FileReaderTaskManager wraps a single
 * request in a one-item list and passes the list and callback to a FileReaderAsyncTask, which
 * AsyncManager runs.
 */
using System;
using System.Collections.Generic;

public class FileReadRequest
{
    public enum FileType
    {
        String, Byte
    }

    public string m_strPath;                    //本地路径
    public FileType m_ReadType;                 //文本类型

    public object m_Param;                      //参数

    public FileReadRequest()
    {

    }

    public FileReadRequest(string path, FileType type, object param = null)
    {
        this.m_strPath = path;
        this.m_ReadType = type;
        this.m_Param = param;
    }

}

public class FileReadResult
{
    public FileReadRequest m_Request;           //文件路径
    public string m_strContent;                 //返回的结果
    public byte[] m_byteContent;                //返回的字节
    public Exception m_Error;                   //返回的错误

    public FileReadResult()
    {

    }

    /// <summary>
    /// Only the error field decides this; the content fields are not checked.
    /// </summary>
    public bool WithError()
    {
        return m_Error == null ? false : true;
    }

    public string GetStringContent()
    {
        return m_strContent;
    }

    public byte[] GetByteContent()
    {
        return m_byteContent;
    }
}

public class FileReaderTaskManager
{
    public static void BeginLoadFile(FileReadRequest request, Action<FileReadResult> callback)
    {
        // The single-request form unwraps res[0], so it relies on the batch callback giving back
        // at least one result for its one request.
        FileReaderTaskManager.BeginLoadFile(new List<FileReadRequest>() { request }, (List<FileReadResult> res) =>
        {
            callback(res[0]);
        });
    }

    public static void BeginLoadFile(List<FileReadRequest> request, Action<List<FileReadResult>> callback)
    {
        FileReaderAsyncTask task = new FileReaderAsyncTask(request, callback);
        AsyncFramework.AsyncManager.Instance.ExecuteAsyncTask(task);
    }

}

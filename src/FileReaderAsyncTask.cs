using System;
using System.Collections.Generic;
using System.IO;
using AsyncFramework;

/// <summary>
/// Reads a batch of files on a background thread and hands all results to the callback on the
/// main thread. A file that cannot be read gets its exception in m_Error; the others still load.
/// </summary>
public class FileReaderAsyncTask : IAsyncTask
{
    private readonly List<FileReadRequest> _requests;
    private readonly Action<List<FileReadResult>> _callback;
    private readonly List<FileReadResult> _results = new List<FileReadResult>();

    public FileReaderAsyncTask(List<FileReadRequest> requests, Action<List<FileReadResult>> callback)
    {
        _requests = requests ?? new List<FileReadRequest>();
        _callback = callback;
    }

    public AsyncState BeforeAsyncTask()
    {
        _results.Clear();
        return AsyncState.DoAsync;
    }

    /// <summary>
    /// Results keep the order of the requests.
    /// </summary>
    public AsyncState DoAsyncTask()
    {
        foreach (FileReadRequest request in _requests)
        {
            FileReadResult result = new FileReadResult();
            result.m_Request = request;
            try
            {
                if (request.m_ReadType == FileReadRequest.FileType.Byte)
                {
                    result.m_byteContent = File.ReadAllBytes(request.m_strPath);
                }
                else
                {
                    result.m_strContent = File.ReadAllText(request.m_strPath);
                }
            }
            catch (Exception e)
            {
                result.m_Error = e;
            }
            _results.Add(result);
        }
        return AsyncState.AfterAsync;
    }

    public AsyncState AfterAsyncTask()
    {
        if (_callback != null)
        {
            _callback(_results);
        }
        return AsyncState.Done;
    }
}

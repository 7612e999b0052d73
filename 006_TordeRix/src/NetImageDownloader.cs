/*
 * Runs a caller-supplied function on a BackgroundWorker and hands its result to fnCompleted, or
 * hands the original parameters to fnError if the function threw.
 */
using System;
using System.ComponentModel;

namespace TordeRix
{
    /// <summary>
    /// 网络图片下载器
    /// </summary>
    public class NetImageDownloader
    {
        /// <summary>
        /// 以线程方式下载图片
        /// </summary>
        /// <param name="parameters">用户参数</param>
        /// <param name="fnWork">工作函数</param>
        /// <param name="fnCompleted">工作完成函数</param>
        /// <param name="fnError">发生错误函数</param>
        public static void StartDownload(object parameters, Func<object, object> fnWork, Action<object> fnCompleted, Action<object> fnError = null)
        {
            using (var imageDownloader = new BackgroundWorker())
            {
                // 工作线程
                imageDownloader.DoWork += (sender, e) =>
                {
                    object result = null;
                    try
                    {
                        if (fnWork != null)
                        {
                            result = fnWork(e.Argument);
                        }
                    }
                    finally
                    {
                        // The result is stored even when fnWork is null, in which case it stays
                        // null. An exception from fnWork still propagates, and BackgroundWorker
                        // reports it as e.Error.
                        e.Result = result;
                    }
                };
                // 线程完成
                imageDownloader.RunWorkerCompleted += (sender, e) =>
                {
                    // RunWorkerCompleted is raised through the synchronization context captured by
                    // RunWorkerAsync, so when the download is started on a UI thread, these
                    // callbacks run there.
                    if (e.Error != null)
                    {
                        // 组件刷新
                        fnError?.Invoke(parameters);
                    }
                    else
                    {
                        // 组件刷新
                        fnCompleted?.Invoke(e.Result);
                    }
                };
                imageDownloader.RunWorkerAsync(parameters);
            }
        }
    }
}

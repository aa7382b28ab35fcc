namespace Ixberex
{
    /// <summary>
    /// 下载任务
    /// </summary>
    public interface IDownloadTask
    {
        /// <summary>
        /// 获取本地保存全名
        /// </summary>
        string localResPath { get; }

        /// <summary>
        /// 获取当前任务是否需要从服务器下载
        /// </summary>
        bool needDownload { get; }

        /// <summary>
        /// 下载地址,一般为CDN地址
        /// </summary>
        string url { get; }

        /// <summary>
        /// 文件大小
        /// </summary>
        int fileSize { get; }

        /// <summary>
        /// 下载出错是否打印log
        /// </summary>
        bool logError { get; }

        /// <summary>
        /// 设置当前进度
        /// </summary>
        /// <param name="totalSize"></param>
        /// <param name="download"></param>
        void SetDownloadProgress(int totalSize, int download);

        /// <summary>
        /// 下载前先删除本地旧资源
        /// </summary>
        void DeleteOldResFile();
        
        /// <summary>
        /// 本次下载是否成功
        /// </summary>
        /// <param name="result"></param>
        void OnDownLoadResult(bool result);

        /// <summary>
        /// 是否有效
        /// </summary>
        /// <param name="raw"></param>
        /// <returns></returns>
        bool OnValidCheck(byte[] raw);
    }
}

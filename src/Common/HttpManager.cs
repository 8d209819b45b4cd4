using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace com.bribevex.Common
{
    /// <summary>
    /// HTTP calls of the client.
    /// </summary>
    public class HttpManager
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Posts the log files to ClientConfig.LogUploadUrl in the background; the task queue logs
        /// the result on the frame loop. A failure is only logged, never thrown.
        /// </summary>
        public void UploadLogFiles()
        {
            string url = ManagerMediator.ConfigManager.ClientConfig.LogUploadUrl;
            Task<HttpResponseMessage> post;
            var content = new MultipartFormDataContent();
            try
            {
                foreach (var file in Directory.GetFiles(LogManager.LogDirectory))
                {
                    content.Add(new ByteArrayContent(File.ReadAllBytes(file)), "file", Path.GetFileName(file));
                }
                post = s_client.PostAsync(url, content);
            }
            catch (Exception ex)
            {
                content.Dispose();
                LogManager.LogWarning("日志上传失败: " + url + " " + ex.Message);
                return;
            }
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                content.Dispose();
                string error = post.Status != TaskStatus.RanToCompletion ? post.Exception?.GetBaseException().Message ?? "超时"
                    : post.Result.IsSuccessStatusCode ? null : post.Result.StatusCode.ToString();
                if (error == null)
                    LogManager.Log("日志上传成功: " + url);
                else
                    LogManager.LogWarning("日志上传失败: " + url + " " + error);
            }, () => post.IsCompleted);
        }
    }
}

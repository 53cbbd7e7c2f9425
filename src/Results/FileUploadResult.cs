namespace Valdelio.Results
{
    /// <summary>
    /// Reply of the file upload actions.
    /// </summary>
    public class FileUploadResult
    {
        public string Message { get; set; }

        public FileUploadResult(string message)
        {
            Message = message;
        }
    }
}

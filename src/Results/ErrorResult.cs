namespace Valdelio.Results
{
    /// <summary>
    /// Error reply of the utility actions: a code ("0" state, "1" failure, "2" parameter, "3" size
    /// limit) and its message.
    /// </summary>
    public class ErrorResult
    {
        public string Code { get; set; }
        public string Message { get; set; }

        public ErrorResult(string code, string message)
        {
            Code = code;
            Message = message;
        }
    }
}

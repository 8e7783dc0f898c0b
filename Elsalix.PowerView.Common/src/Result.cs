namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The outcome of an operation: a value on success, an error text on failure.
    /// </summary>
    public class Result<T>
    {
        internal Result(bool success, T value, string error)
        {
            Success = success;
            Value = value;
            Error = error;
        }

        public bool Success { get; }

        /// <summary>
        /// default(T) for a failure.
        /// </summary>
        public T Value { get; }

        public string Error { get; }
    }

    public static class Result
    {
        public static Result<T> Ok<T>(T value) => new Result<T>(true, value, null);

        public static Result<T> Fail<T>(string error) => new Result<T>(false, default(T), error);
    }
}

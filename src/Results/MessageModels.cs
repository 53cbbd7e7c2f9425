namespace Valdelio.Results
{
    // The controllers answer with a one-field { message } body under several names; each name is
    // the same shape.

    public class ErrorModel<T>
    {
        public T Message { get; set; }

        public ErrorModel(T message)
        {
            Message = message;
        }
    }

    public class SuccessModel<T>
    {
        public T Message { get; set; }

        public SuccessModel(T message)
        {
            Message = message;
        }
    }

    public class ErrorMessage<T>
    {
        public T Message { get; set; }

        public ErrorMessage(T message)
        {
            Message = message;
        }
    }

    public class SuccessMessage<T>
    {
        public T Message { get; set; }

        public SuccessMessage(T message)
        {
            Message = message;
        }
    }

    public class JsonErrorResponse<T>
    {
        public T Message { get; set; }

        public JsonErrorResponse(T message)
        {
            Message = message;
        }
    }

    public class JsonResponse<T>
    {
        public T Message { get; set; }

        public JsonResponse(T message)
        {
            Message = message;
        }
    }

    public class GenericResponse<T>
    {
        public T Message { get; set; }

        public GenericResponse(T message)
        {
            Message = message;
        }
    }

    public class ErrorRes<T>
    {
        public T Message { get; set; }

        public ErrorRes(T message)
        {
            Message = message;
        }
    }

    public class BadRes<T>
    {
        public T Message { get; set; }

        public BadRes(T message)
        {
            Message = message;
        }
    }

    public class OkRes<T>
    {
        public T Message { get; set; }

        public OkRes(T message)
        {
            Message = message;
        }
    }
}

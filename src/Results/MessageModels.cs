namespace Valdelio.Results
{
    // The controllers answer with a one-field { message } body under several names; each name is
    // the same shape, so each is this one class under its own name.

    public class MessageModel<T>
    {
        public T Message { get; set; }

        public MessageModel(T message)
        {
            Message = message;
        }
    }

    public class ErrorModel<T> : MessageModel<T>
    {
        public ErrorModel(T message) : base(message) { }
    }

    public class SuccessModel<T> : MessageModel<T>
    {
        public SuccessModel(T message) : base(message) { }
    }

    public class ErrorMessage<T> : MessageModel<T>
    {
        public ErrorMessage(T message) : base(message) { }
    }

    public class SuccessMessage<T> : MessageModel<T>
    {
        public SuccessMessage(T message) : base(message) { }
    }

    public class JsonErrorResponse<T> : MessageModel<T>
    {
        public JsonErrorResponse(T message) : base(message) { }
    }

    public class JsonResponse<T> : MessageModel<T>
    {
        public JsonResponse(T message) : base(message) { }
    }

    public class GenericResponse<T> : MessageModel<T>
    {
        public GenericResponse(T message) : base(message) { }
    }

    public class ErrorRes<T> : MessageModel<T>
    {
        public ErrorRes(T message) : base(message) { }
    }

    public class BadRes<T> : MessageModel<T>
    {
        public BadRes(T message) : base(message) { }
    }

    public class OkRes<T> : MessageModel<T>
    {
        public OkRes(T message) : base(message) { }
    }
}

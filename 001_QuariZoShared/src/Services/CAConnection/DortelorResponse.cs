/*
 * Wraps one Answer<T>, with no XML root name declared of its own.
 */
using QuariZo.Shared.Services.CAConnection.Answers;

namespace QuariZo.Shared.Services.CAConnection
{
    public class DortelorResponse<T>
    {
        public Answer<T>? Answer { get; set; }
    }
}

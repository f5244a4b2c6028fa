/*
 * Delegate calling something on a target with any arguments, returning a TResult.
 */
namespace Newtonsoft.Json.Utilities
{
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}

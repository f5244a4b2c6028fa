#if !(NET20 || NET35 || SILVERLIGHT || PocketPC || NETFX_CORE)
using System.Linq.Expressions;
#endif

namespace Newtonsoft.Json.Utilities
{
    internal delegate T Creator<T>();
    public delegate object D1();
}

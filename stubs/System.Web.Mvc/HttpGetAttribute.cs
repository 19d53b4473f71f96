// Stand-in for System.Web.Mvc (Microsoft.AspNet.Mvc, not served): the HttpGet attribute that app
// services carry. It has no behaviour, as it had none under ASP.NET Core; the verb comes from the
// method name (README.md).
using System;

namespace System.Web.Mvc
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HttpGetAttribute : Attribute
    {
    }
}

// Stand-in for Nancy and Nancy.Hosting.Self (not served here): the modules' GET routes on HttpListener.
namespace Nancy
{
    using System;
    using System.Collections.Generic;

    public class NancyModule
    {
        public Dictionary<string, Func<object>> Routes = new();
        public dynamic Request;
        /// <summary>
        /// The action gets null instead of Nancy's captured route parameters, and paths match only
        /// exactly.
        /// </summary>
        public void Get<T>(string path, Func<dynamic, T> action) => Routes[path] = () => action(null);
    }
}

namespace Nancy.Hosting.Self
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Text;

    public class UrlReservations { public bool CreateAutomatically; }
    public class HostConfiguration { public UrlReservations UrlReservations; }

    public class NancyHost
    {
        private readonly HttpListener listener = new();
        private readonly Type[] modules = typeof(NancyModule).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(NancyModule))).ToArray();
        /// <summary>
        /// The configuration is ignored, so CreateAutomatically never makes a URL reservation as it
        /// does in Nancy.
        /// </summary>
        public NancyHost(HostConfiguration configuration, Uri uri) => listener.Prefixes.Add(uri.ToString());
        public void Start() { listener.Start(); listener.BeginGetContext(Handle, null); }
        public void Stop() => listener.Stop();
        public void Dispose() => listener.Close();

        private void Handle(IAsyncResult result)
        {
            if (!listener.IsListening) return;
            var context = listener.EndGetContext(result);
            listener.BeginGetContext(Handle, null);
            var response = context.Response;
            var body = "";
            response.StatusCode = 404;
            try
            {
                foreach (var type in modules)
                {
                    var module = (NancyModule)Activator.CreateInstance(type);
                    module.Request = new { Query = context.Request.QueryString };
                    if (module.Routes.TryGetValue(context.Request.Url.AbsolutePath, out var route)) { body = route().ToString(); response.StatusCode = 200; }
                }
            }
            catch (Exception e) { body = e.Message; response.StatusCode = 500; }
            response.Close(Encoding.UTF8.GetBytes(body), false);
        }
    }
}

/*
 * Wraps a self-hosted Nancy server: Start builds and starts a host at the given URL and reserves
 * that URL automatically. Stop must come after Start, since it uses the host that Start created.
 */
namespace ReaderService
{
    using System;
    using Nancy.Hosting.Self;

    public class WebServer
    {
        private NancyHost host;

        public void Start(string url)
        {
            this.host = new NancyHost(new HostConfiguration
            {
                UrlReservations = new UrlReservations()
                {
                    CreateAutomatically = true
                }
            }, new Uri(url));

            this.host.Start();
        }

        public void Stop()
        {
            this.host.Stop();
            this.host.Dispose();
        }


    }
}

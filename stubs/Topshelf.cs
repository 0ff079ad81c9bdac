// Stand-in for Topshelf (not served here): runs the service in the console until Ctrl+C.
namespace Topshelf
{
    using System;
    using System.Threading;

    public class ServiceConfigurator<T>
    {
        private Func<string, T> construct;
        private Action<T> start, stop;
        public void ConstructUsing(Func<string, T> factory) => construct = factory;
        public void WhenStarted(Action<T> action) => start = action;
        public void WhenStopped(Action<T> action) => stop = action;

        public void Run(string name)
        {
            var service = construct(name);
            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            start(service);
            stopped.WaitOne();
            stop(service);
        }
    }

    public class HostConfigurator
    {
        public Action<string> Run;
        public string Name;
        public void Service<T>(Action<ServiceConfigurator<T>> configure) { var service = new ServiceConfigurator<T>(); configure(service); Run = service.Run; }
        /// <summary>
        /// Empty here, whereas Topshelf uses these settings when installing the service.
        /// </summary>
        public void RunAsLocalSystem() { }
        public void SetDescription(string description) { }
        public void SetDisplayName(string name) { }
        public void SetServiceName(string name) => Name = name;
    }

    public static class HostFactory
    {
        /// <summary>
        /// Command-line verbs such as install are ignored, so the service always runs in the
        /// console.
        /// </summary>
        public static void Run(Action<HostConfigurator> configure) { var host = new HostConfigurator(); configure(host); host.Run(host.Name); }
    }
}

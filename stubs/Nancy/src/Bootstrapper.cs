// Stand-in for Nancy 1.x (bootstrapper, conventions, pipelines), written because Nancy is not served.
using System;
using System.Collections.Generic;
using Nancy.Bootstrapper;
using Nancy.TinyIoc;

namespace Nancy
{
    /// <summary>Gives the folder that views are looked up under.</summary>
    public interface IRootPathProvider
    {
        string GetRootPath();
    }

    internal class DefaultRootPathProvider : IRootPathProvider
    {
        public string GetRootPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }

    /// <summary>What a view location convention is told besides the view name and model.</summary>
    public class ViewLocationContext
    {
        public string ModulePath { get; set; }
        public NancyContext Context { get; set; }
    }

    public class NancyConventions
    {
        /// <summary>
        /// Each returns a path under the root path (without ".html"); the first one that names a file wins.
        /// Nancy's default place, Views/&lt;view&gt;, comes before what a program adds.
        /// </summary>
        public IList<Func<string, object, ViewLocationContext, string>> ViewLocationConventions { get; set; }
            = new List<Func<string, object, ViewLocationContext, string>> { (viewName, model, context) => "Views/" + viewName };
    }

    /// <summary>The host finds the one subclass of this in the loaded assemblies and starts it.</summary>
    public class DefaultNancyBootstrapper
    {
        internal readonly TinyIoCContainer Container = new TinyIoCContainer();
        internal readonly Pipelines ApplicationPipelines = new Pipelines();

        protected NancyConventions Conventions { get; } = new NancyConventions();

        protected virtual IRootPathProvider RootPathProvider
        {
            get { return new DefaultRootPathProvider(); }
        }

        protected virtual void ConfigureApplicationContainer(TinyIoCContainer container)
        {
        }

        protected virtual void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
        }

        internal void Initialise()
        {
            ConfigureApplicationContainer(Container);
            ApplicationStartup(Container, ApplicationPipelines);
        }

        internal string RootPath
        {
            get { return RootPathProvider.GetRootPath(); }
        }

        internal NancyConventions ViewConventions
        {
            get { return Conventions; }
        }
    }
}

namespace Nancy.Bootstrapper
{
    /// <summary>Application-wide hooks: a before hook that returns a response ends the request with it.</summary>
    public interface IPipelines
    {
        IList<Func<NancyContext, Response>> BeforeRequest { get; }
        IList<Action<NancyContext>> AfterRequest { get; }
    }

    internal class Pipelines : IPipelines
    {
        public IList<Func<NancyContext, Response>> BeforeRequest { get; } = new List<Func<NancyContext, Response>>();
        public IList<Action<NancyContext>> AfterRequest { get; } = new List<Action<NancyContext>>();
    }
}

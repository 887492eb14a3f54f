// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. A Bootstrapper is
// created as a resource of the application (App.xaml). On creation it fills AssemblySource from
// SelectAssemblies and calls Configure; when the application starts, Bootstrapper<TRootModel>
// takes the IWindowManager and the root view model from GetInstance and shows the root in a window.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace Caliburn.Micro
{
    public class Bootstrapper
    {
        public Bootstrapper()
        {
            foreach (var assembly in SelectAssemblies())
            {
                if (!AssemblySource.Instance.Contains(assembly))
                {
                    AssemblySource.Instance.Add(assembly);
                }
            }
            Configure();
            if (Application.Current != null)
            {
                Application.Current.Startup += OnStartup;
            }
        }

        /// <summary>Sets up the container; called once on creation, after AssemblySource is filled.</summary>
        protected virtual void Configure()
        {
        }

        /// <summary>The assemblies to search for views; by default the application's own.</summary>
        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly() };
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { GetInstance(service, null) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }
    }

    public class Bootstrapper<TRootModel> : Bootstrapper
    {
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            var windowManager = (IWindowManager)GetInstance(typeof(IWindowManager), null);
            windowManager.ShowWindow(GetInstance(typeof(TRootModel), null));
        }
    }
}

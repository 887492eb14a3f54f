/*
 * Starts Caliburn.Micro with LoadingViewModel as the first screen and answers its service lookups
 * from a MEF container. Caliburn.Micro puts the assemblies returned by SelectAssemblies into
 * AssemblySource before calling Configure. Configure adds a view-naming rule, builds the container
 * from those assemblies, and registers the window manager, the event aggregator and the container
 * itself. GetInstance, GetAllInstances and BuildUp then resolve everything through that container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using MySchedular;
using MySchedular.ViewModels;
using StartClient.ViewModels;

namespace StartClient
{
    
    public class AppBootstrapper : Bootstrapper<LoadingViewModel>
    {
        /// <summary>
        /// The container is static so that the static GetInstance&lt;T&gt; can reach it. It stays
        /// null until Configure has run.
        /// </summary>
        private static CompositionContainer _container;
        protected override void Configure()
        {
            // Maps a view model type name to its view name. For example,
            // MySchedular.ViewModels.Admin.UserViewModel splits into nsbefore "MySchedular.",
            // nsafter "Admin." and basename "User", giving MySchedular.Views.Admin.UserView. The
            // third pattern only decides which names the rule is tried on.
            ViewLocator.NameTransformer.AddRule(
                @"(?<nsbefore>([A-Za-z_]\w*\.)*)?(?<nsvm>ViewModels\.)(?<nsafter>([A-Za-z_]\w*\.)*)(?<basename>[A-Za-z_]\w*)(?<suffix>ViewModel$)",
                @"${nsbefore}Views.${nsafter}${basename}View",
                @"(([A-Za-z_]\w*\.)*)?ViewModels\.([A-Za-z_]\w*\.)*[A-Za-z_]\w*ViewModel$");


            _container = new CompositionContainer(
                new AggregateCatalog(
                     AssemblySource.Instance.Select(x => new AssemblyCatalog(x)).OfType<ComposablePartCatalog>()
                ));

            var batch = new CompositionBatch();
            // AppWindowManager is the IWindowManager that LoadingViewModel receives through its
            // importing constructor.
            batch.AddExportedValue<IWindowManager>(new AppWindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            batch.AddExportedValue(_container);
            _container.Compose(batch);

        }

        protected override object GetInstance(Type serviceType, string key)
        {
            string contract;

            // A non-empty key is used directly as the contract name. Otherwise the contract name
            // is derived from the type. When several exports match, the first one is returned.
            if (string.IsNullOrEmpty(key))
                contract = AttributedModelServices.GetContractName(serviceType);
            else
                contract = key;

            var exports = _container.GetExportedValues<object>(contract);

            if (exports.Count() > 0)
                return exports.First();

            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            var contract = AttributedModelServices.GetContractName(serviceType);
            return _container.GetExportedValues<object>(contract);

        }
        protected override void BuildUp(object instance)
        {
            AttributedModelServices.SatisfyImportsOnce(_container, instance);
        }
         /// <summary>
         /// Gives static access for code that is not composed by MEF. Exports under the contract
         /// that are not a T are skipped by OfType.
         /// </summary>
         public static T GetInstance<T>()
        {
            string contract = AttributedModelServices.GetContractName(typeof(T));
            var exports = _container.GetExportedValues<object>(contract);

            if (exports.Count() > 0)
                return exports.OfType<T>().First();

            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }

        protected override IEnumerable<Assembly> SelectAssemblies()
        {
            // Only these two assemblies are scanned, both for MEF parts and for views.
            return new []{ Assembly.GetExecutingAssembly(),Assembly.GetAssembly(typeof(AppViewModel))};
        }
    }
}

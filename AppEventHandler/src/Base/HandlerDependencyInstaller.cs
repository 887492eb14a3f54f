/*
 * Sets up a Castle Windsor container for the event-handling layer: one shared NHibernate session
 * factory, the unit-of-work interceptor, and every class from the data-access, service and handler
 * namespaces, registered as transient components. While registration runs, a kernel callback looks
 * at each component's implementation type. It attaches the interceptor to repository classes and
 * to classes that have a unit-of-work-marked public method. Handlers get their services through
 * public settable properties, which Windsor fills by property injection.
 */
using System;
using System.Reflection;
using AppEventHandler.Handler;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Dao;
using NHibernate;
using Dao.Dependency;
using Dao.Generic;
using Service;


namespace AppEventHandler.Base
{
    public class HandlerDependencyInstaller: IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Subscribed before Register so the callback sees every component registered below;
            // subscribing afterwards would attach no interceptors.
            container.Kernel.ComponentRegistered += Kernel_ComponentRegistered;

            container.Register(

                    Component.For<ISessionFactory>()
                        .UsingFactoryMethod(CreateNhSessionFactory)
                        .LifeStyle.Singleton,

                    Component.For<NhUnitOfWorkInterceptor>()
                        .LifeStyle.Transient,


                    Classes.FromAssembly(Assembly.GetAssembly(typeof(ApptDao)))
                        .InSameNamespaceAs<ApptDao>()
                        .WithServiceAllInterfaces()
                        .LifestyleTransient(),

                    Classes.FromAssembly(Assembly.GetAssembly(typeof(BaseService)))
                        .InSameNamespaceAs<BaseService>()
                        .WithService.DefaultInterfaces()
                        .LifestyleTransient(),

                    Classes.FromAssembly(Assembly.GetAssembly(typeof(AppBaseEventHandler)))
                         .InSameNamespaceAs<AppBaseEventHandler>()
                         .WithService.DefaultInterfaces()
                         .LifestyleTransient()

                );
        }

        /// <summary>
        /// Returns the factory already held by SessionProvider; with the Singleton lifestyle the
        /// container calls this at most once.
        /// </summary>
        private static ISessionFactory CreateNhSessionFactory()
        {
          

            return SessionProvider.SessionFactory;
        }

        private void Kernel_ComponentRegistered(String key, IHandler handler)
        {
            Console.Out.WriteLine("Registered "+handler.ComponentModel.Implementation.FullName);
            if (UnitOfWorkHelper.IsRepositoryClass(handler.ComponentModel.Implementation))
            {
                Console.Out.WriteLine("register interceptor for "+handler.ComponentModel.Implementation.FullName);
                handler.ComponentModel.Interceptors.Add(
                    new InterceptorReference(typeof(NhUnitOfWorkInterceptor)));
                return;
            }

            // GetMethods yields only public methods, inherited ones included, so an attribute on a
            // non-public method does not bring in the interceptor; the return after the first
            // match stops it from being added twice.
            foreach (MethodInfo method in handler.ComponentModel.Implementation.GetMethods())
            {
                if (UnitOfWorkHelper.HasUnitOfWorkAttribute(method))
                {
                    handler.ComponentModel.Interceptors.Add(
                        new InterceptorReference(typeof(NhUnitOfWorkInterceptor)));
                    return;
                }
            }
        }
    }
}

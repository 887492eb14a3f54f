// Stand-in for Nancy 1.x (Nancy.TinyIoc), written because Nancy is not served.
using System;
using System.Collections.Generic;

namespace Nancy.TinyIoc
{
    /// <summary>Maps a type to an implementation, made once (the default) or on every Resolve (AsMultiInstance).</summary>
    public class TinyIoCContainer
    {
        private readonly Dictionary<Type, RegisterOptions> registrations = new Dictionary<Type, RegisterOptions>();

        public RegisterOptions Register<TRegisterType, TRegisterImplementation>()
            where TRegisterType : class
            where TRegisterImplementation : class, TRegisterType
        {
            var options = new RegisterOptions(typeof(TRegisterImplementation));
            lock (registrations) registrations[typeof(TRegisterType)] = options;
            return options;
        }

        /// <summary>An unregistered concrete class is made as it is asked for.</summary>
        public T Resolve<T>() where T : class
        {
            RegisterOptions options;
            lock (registrations)
            {
                if (!registrations.TryGetValue(typeof(T), out options))
                {
                    return (T)Activator.CreateInstance(typeof(T));
                }
            }
            return (T)options.Instance();
        }

        public sealed class RegisterOptions
        {
            private readonly Type implementation;
            private bool multiInstance;
            private object single;

            internal RegisterOptions(Type implementation)
            {
                this.implementation = implementation;
            }

            public RegisterOptions AsMultiInstance()
            {
                multiInstance = true;
                return this;
            }

            internal object Instance()
            {
                if (multiInstance) return Activator.CreateInstance(implementation);
                lock (this) return single ?? (single = Activator.CreateInstance(implementation));
            }
        }
    }
}

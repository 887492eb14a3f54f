// Stand-in for Nancy 1.x (request engine: finding the bootstrapper and modules, routing, views), written because
// Nancy is not served. Views are .html files rendered with Handlebars.Net.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HandlebarsDotNet;

namespace Nancy
{
    internal class NancyEngine
    {
        private readonly DefaultNancyBootstrapper bootstrapper;
        private readonly IHandlebars handlebars = Handlebars.Create();

        // "METHOD /full/path" -> module type and the route as the module wrote it
        private readonly Dictionary<string, KeyValuePair<Type, string>> routes =
            new Dictionary<string, KeyValuePair<Type, string>>(StringComparer.OrdinalIgnoreCase);

        public NancyEngine()
        {
            var types = LoadedTypes();
            var bootstrapperType = types.FirstOrDefault(t => IsConcrete(typeof(DefaultNancyBootstrapper), t)) ?? typeof(DefaultNancyBootstrapper);
            bootstrapper = (DefaultNancyBootstrapper)Activator.CreateInstance(bootstrapperType);
            bootstrapper.Initialise();

            // Each module is made once here to read its routes; requests get a module of their own.
            foreach (var type in types.Where(t => IsConcrete(typeof(NancyModule), t)
                && t.GetConstructor(Type.EmptyTypes) != null))
            {
                var module = (NancyModule)Activator.CreateInstance(type);
                foreach (var method in module.Routes)
                {
                    foreach (var route in method.Value.Handlers.Keys)
                    {
                        routes[method.Key + " " + FullPath(module.ModulePath, route)] = new KeyValuePair<Type, string>(type, route);
                    }
                }
            }
        }

        private static List<Type> LoadedTypes()
        {
            var types = new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic) continue;
                try
                {
                    types.AddRange(assembly.GetTypes());
                }
                catch (ReflectionTypeLoadException e)
                {
                    // e.g. a WPF program's view types where WPF is missing; the rest still count
                    types.AddRange(e.Types.Where(t => t != null));
                }
            }
            return types;
        }

        // A concrete subclass of baseType; a type whose base cannot be loaded here (a WPF view model
        // under Mono) is not one.
        private static bool IsConcrete(Type baseType, Type t)
        {
            try
            {
                return baseType.IsAssignableFrom(t) && t != baseType && !t.IsAbstract;
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static string FullPath(string modulePath, string route)
        {
            string path = "/" + ((modulePath ?? "").Trim('/') + "/" + (route ?? "").Trim('/')).Trim('/');
            return path;
        }

        public Response Handle(NancyContext context)
        {
            Response response = null;
            foreach (var before in bootstrapper.ApplicationPipelines.BeforeRequest)
            {
                response = before(context);
                if (response != null) break;
            }
            if (response == null)
            {
                KeyValuePair<Type, string> route;
                if (!routes.TryGetValue(context.Request.Method + " " + FullPath("", context.Request.Url.Path), out route))
                {
                    response = Response.Text("Not found", "text/plain; charset=utf-8", HttpStatusCode.NotFound);
                }
                else
                {
                    var module = (NancyModule)Activator.CreateInstance(route.Key);
                    module.Context = context;
                    foreach (var before in module.Before)
                    {
                        response = before(context);
                        if (response != null) break;
                    }
                    if (response == null)
                    {
                        // Handlers always get an empty parameter dictionary, and routes match only
                        // a literal path; Nancy matches patterns such as /{id} and passes the
                        // captured values to the handler.
                        object result = module.Routes[context.Request.Method].Handlers[route.Value](new DynamicDictionary(null));
                        response = ToResponse(result);
                    }
                }
            }
            // Only the application After hooks run; a module's own After pipeline, which Nancy
            // runs after the route, is never invoked in this stub.
            context.Response = response;
            foreach (var after in bootstrapper.ApplicationPipelines.AfterRequest)
            {
                after(context);
            }
            return context.Response;
        }

        private Response ToResponse(object result)
        {
            var negotiator = result as Negotiator;
            if (negotiator != null) return RenderView(negotiator);
            if (result is Response) return (Response)result;
            if (result is string) return (string)result;
            if (result is HttpStatusCode) return (HttpStatusCode)result;
            // Any other return value throws here, whereas Nancy treats it as a model and hands it
            // to content negotiation.
            throw new InvalidOperationException("A route returned what is not a response: " + result);
        }

        private Response RenderView(Negotiator negotiator)
        {
            string root = bootstrapper.RootPath;
            var tried = new List<string>();
            var locationContext = new ViewLocationContext { ModulePath = negotiator.Module.ModulePath, Context = negotiator.Module.Context };
            foreach (var convention in bootstrapper.ViewConventions.ViewLocationConventions)
            {
                string location = convention(negotiator.ViewName, negotiator.Model, locationContext);
                if (string.IsNullOrEmpty(location)) continue;
                string path = Path.Combine(root, location.Replace('/', Path.DirectorySeparatorChar));
                foreach (var file in new[] { path + ".html", path })
                {
                    tried.Add(file);
                    if (File.Exists(file))
                    {
                        var template = handlebars.Compile(File.ReadAllText(file));
                        return template(negotiator.Model);
                    }
                }
            }
            throw new FileNotFoundException("View '" + negotiator.ViewName + "' not found; tried: " + string.Join(", ", tried));
        }
    }
}

// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. ViewLocator finds a
// view model's view by its type name: NameTransformer turns the view model's full name into view
// names (by default "...ViewModel" -> "...View"; the programs add ViewModels. -> Views.), and the
// first of them that names a type in AssemblySource (or the view model's assembly) is created.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Caliburn.Micro
{
    public static class AssemblySource
    {
        /// <summary>The assemblies searched for views and composed by the programs' containers.</summary>
        public static readonly BindableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }

    public class NameTransformer
    {
        private readonly List<string[]> rules = new List<string[]>();

        /// <summary>Adds a rule: a name that matches globalFilterPattern (or any name when it is null)
        /// and replacePattern becomes Regex.Replace(name, replacePattern, replaceValue).</summary>
        public void AddRule(string replacePattern, string replaceValue, string globalFilterPattern = null)
        {
            rules.Add(new[] { replacePattern, replaceValue, globalFilterPattern });
        }

        internal IEnumerable<string> Transform(string source)
        {
            foreach (var rule in rules)
            {
                if (rule[2] != null && !Regex.IsMatch(source, rule[2]))
                {
                    continue;
                }
                if (Regex.IsMatch(source, rule[0]))
                {
                    yield return Regex.Replace(source, rule[0], rule[1]);
                }
            }
        }
    }

    public static class ViewLocator
    {
        public static NameTransformer NameTransformer = CreateNameTransformer();

        private static NameTransformer CreateNameTransformer()
        {
            var transformer = new NameTransformer();
            transformer.AddRule("Model$", string.Empty);
            return transformer;
        }

        internal static object LocateForModel(object model)
        {
            Type modelType = model.GetType();
            var assemblies = AssemblySource.Instance.Concat(new[] { modelType.Assembly }).Distinct().ToList();
            foreach (var name in NameTransformer.Transform(modelType.FullName))
            {
                foreach (var assembly in assemblies)
                {
                    Type viewType = assembly.GetType(name);
                    if (viewType != null)
                    {
                        return Activator.CreateInstance(viewType);
                    }
                }
            }
            throw new InvalidOperationException("Cannot find a view for " + modelType.FullName + ".");
        }
    }
}

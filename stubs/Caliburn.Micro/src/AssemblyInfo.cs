// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. Maps the XML
// namespace that the views use (xmlns:cal="http://www.caliburnproject.org") to Caliburn.Micro.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

/*
 * Describes a scanning device by id and name, with a resolution defaulting to 300 DPI.
 */
namespace Dto {
public class ScanDevice {
    public ScanDevice() {
        Dpi = 300;
    }
    public string Id { get; set; }
    public string Name { get; set; }
    public int Dpi { get; set; }
    public string FullName {
        get {
            // No space before the parenthesis, e.g. "Name(300 DPI)".
            return Name + "(" + Dpi + " DPI)";
        }
    }
}
}

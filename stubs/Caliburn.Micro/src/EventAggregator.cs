// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. The programs only
// create an EventAggregator and export it; nothing publishes or subscribes, so it has no members.
namespace Caliburn.Micro
{
    public interface IEventAggregator
    {
    }

    public class EventAggregator : IEventAggregator
    {
    }
}

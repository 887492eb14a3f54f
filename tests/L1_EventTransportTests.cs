/*
 * Checks that events and results survive being written into a NetObj payload and parsed back, that
 * a payload holding a type outside them parses to null, and that EventUtil's string form also
 * round-trips a CustEvent.
 */
using AppEvent;
using AppEvent.Event;
using AppEvent.Result;
using Xunit;

namespace Tests
{
    public class L1_EventTransportTests
    {
        [Fact]
        public void L1_EventAndResultRoundTrip()
        {
            var evt = new CustEvent(CustEvent.Find) { CustName = "Ann", Tel = "555", MaxCustomers = 3 };
            var obj = new NetObj();
            obj.encodePayload(evt);
            // getName returns the event name given to the constructor, here CustEvent.Find, so the
            // name must survive the round trip as well as the fields.
            var back = (CustEvent)obj.parseToEvent();
            Assert.Equal(CustEvent.Find, back.getName());
            Assert.Equal("Ann", back.CustName);
            Assert.Equal(3, back.MaxCustomers);

            var result = new CustEventResult(EventResult.Result) { Count = 7, Msg = "ok" };
            // The same NetObj is reused, so this payload replaces the event's and parseToResult
            // reads back the result.
            obj.encodePayload(result);
            var res = (CustEventResult)obj.parseToResult();
            Assert.True(res.Success);
            Assert.Equal(7, res.Count);
            Assert.Equal("ok", res.Msg);

            // A payload may hold only what events and results are made of.
            obj.encodePayload(new EventResult(EventResult.Result) { Data = new System.Uri("http://127.0.0.1/") });
            Assert.Null(obj.parseToResult());

            // Tel is checked only on this path, and the name again, so both round trips are
            // covered for a CustEvent.
            var text = EventUtil.ObjectToString(evt);
            var again = (CustEvent)new EventUtil().StringToObject(text);
            Assert.Equal(CustEvent.Find, again.getName());
            Assert.Equal("555", again.Tel);
        }
    }
}
